// Stand-in for UnityEngine.Networking (outside code): UnityWebRequest and its form sections. There is no network
// here: every request ends as soon as it is sent, in a connection error that its callers handle.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.Networking
{
	public interface IMultipartFormSection
	{
	}

	public class MultipartFormDataSection : IMultipartFormSection
	{
		private readonly string name;
		private readonly string data;

		public MultipartFormDataSection(string name, string data)
		{
			this.name = name;
			this.data = data;
		}
	}

	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
	}

	public class UnityWebRequest
	{
		public enum Result
		{
			InProgress,
			Success,
			ConnectionError,
			ProtocolError,
			DataProcessingError
		}

		public string url { get; private set; }
		public bool isDone { get; private set; }
		public Result result { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }
		public DownloadHandler downloadHandler { get; private set; }

		private UnityWebRequest(string url)
		{
			this.url = url;
			downloadHandler = new DownloadHandler();
		}

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri);
		}

		public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
		{
			return new UnityWebRequest(uri);
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			isDone = true;
			result = Result.ConnectionError;
			error = "Cannot connect to destination host";
			responseCode = 0;
			downloadHandler.text = "";
			UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation();
			operation.isDone = true;
			return operation;
		}
	}
}
