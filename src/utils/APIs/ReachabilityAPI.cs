/*
 * Declares Cdecl callback delegate types for reachability logging and signalling; none of its code
 * calls or stores them.
 */
using System.Runtime.InteropServices;

public class ReachabilityAPI
{
    //----------------------------------------------
    // CALLBACK DELEGATES
    //----------------------------------------------
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public delegate void LogDelegate ();

    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public delegate void SignalDelegate (bool reachable);
}
