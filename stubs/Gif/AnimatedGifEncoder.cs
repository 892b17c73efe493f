// Stand-in for the Gif.Components AnimatedGifEncoder (outside code: an animated GIF encoder). The encoding is handed on
// to SixLabors.ImageSharp 2.1.13: frames are kept as an ImageSharp image and encoded on Finish, each with its own colour
// table and the frame delay in force when it was added. Comments carry raw bytes (the game writes a binary archive),
// which ImageSharp's ASCII comments can't, so they are written as GIF comment extensions after the last frame.
using System.Collections.Generic;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.PixelFormats;
using UnityEngine;

namespace Gif.Components
{
	public class AnimatedGifEncoder
	{
		private const byte ExtensionIntroducer = 0x21;
		private const byte CommentLabel = 0xFE;
		private const byte Trailer = 0x3B;
		private const int MaxSubBlockLength = 255;

		private MemoryStream stream;
		private Image<Rgb24> image;
		private int delay;
		private int repeat;
		private readonly List<byte[]> comments = new List<byte[]>();

		public void Start(MemoryStream stream)
		{
			this.stream = stream;
		}

		// The delay of the frames added from now on, in hundredths of a second.
		public void SetFrameRate(float fps)
		{
			delay = Mathf.RoundToInt(100f / fps);
		}

		// 0 loops forever.
		public void SetRepeat(int iter)
		{
			repeat = iter;
		}

		// The texture's pixels are bottom row first; the GIF's top row first. Alpha is dropped: a GIF frame is opaque.
		public void AddFrame(Texture2D texture)
		{
			ImageFrame<Rgb24> frame;
			if (image == null)
			{
				image = new Image<Rgb24>(texture.width, texture.height);
				frame = image.Frames.RootFrame;
			}
			else
			{
				frame = image.Frames.CreateFrame();
			}
			frame.Metadata.GetGifMetadata().FrameDelay = delay;

			Color32[] pixels = texture.GetPixels32();
			int width = texture.width;
			int height = texture.height;
			frame.ProcessPixelRows(rows =>
			{
				for (int y = 0; y < height; y++)
				{
					var row = rows.GetRowSpan(y);
					int source = (height - 1 - y) * width;
					for (int x = 0; x < width; x++)
					{
						Color32 pixel = pixels[source + x];
						row[x] = new Rgb24(pixel.r, pixel.g, pixel.b);
					}
				}
			});
		}

		public void AddComment(byte[] comment)
		{
			comments.Add(comment);
		}

		public void Finish()
		{
			if (image == null)
			{
				return;
			}

			image.Metadata.GetGifMetadata().RepeatCount = (ushort)repeat;
			image.SaveAsGif(stream, new GifEncoder { ColorTableMode = GifColorTableMode.Local });
			image.Dispose();
			image = null;

			// Back over ImageSharp's trailer, then the comments, then the trailer again.
			stream.Position = stream.Length - 1;
			foreach (byte[] comment in comments)
			{
				stream.WriteByte(ExtensionIntroducer);
				stream.WriteByte(CommentLabel);
				for (int offset = 0; offset < comment.Length; offset += MaxSubBlockLength)
				{
					int length = System.Math.Min(MaxSubBlockLength, comment.Length - offset);
					stream.WriteByte((byte)length);
					stream.Write(comment, offset, length);
				}
				stream.WriteByte(0);
			}
			stream.WriteByte(Trailer);
			comments.Clear();
		}
	}
}
