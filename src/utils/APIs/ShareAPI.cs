/*
 * Reports image sharing as available and successful, because both native methods return 1 and any
 * nonzero value maps to true.
 */
using System;

public class ShareAPI
{
    static private int NativeCanShareImage ()
    {
        return 1;
    }

    static private int NativeShareImage (IntPtr imageData, int imageDataLength)
    {
        return 1;
    }

    public static bool CanShareImage ()
    {
        return NativeCanShareImage () == 0 ? false : true;
    }

    /// <summary>
    /// The pointer and length are handed on unchanged and never checked.
    /// </summary>
    public static bool ShareImage (IntPtr imageData, int imageDataLength)
    {
        return NativeShareImage (imageData, imageDataLength) == 0 ? false : true;
    }
}
