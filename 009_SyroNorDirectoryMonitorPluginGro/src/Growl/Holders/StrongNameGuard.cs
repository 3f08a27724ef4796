/*
 * Chooses how to verify the executing assembly's strong name. On a runtime whose major version
 * meets a blob threshold and that is not Mono, it runs the native check in NativeVerifier;
 * otherwise it calls VerifyWithoutHost with the same token.
 */
using System;
using System.ComponentModel.Composition;

using System.Runtime.InteropServices;

namespace Growl.Holders
{
    internal sealed partial class StrongNameGuard
    {
        [DllImport("mscoree.dll", EntryPoint = "StrongNameSignatureVerificationEx", CharSet = CharSet.Unicode)]
        internal static extern bool StrongNameSignatureVerificationEx(string filePath, [MarshalAs(UnmanagedType.U1)] bool forceVerification, [MarshalAs(UnmanagedType.U1)] ref bool wasVerified);

        public StrongNameGuard() {}

		private static bool IsMonoRuntime() 
		{
			// Compares the Type.GetType result with TypeSlot.TypeRef by reference and checks the 1
			// or 0 outcome against a blob value.
			return (object.ReferenceEquals(System.Type.GetType("Mono.Runtime"), TypeSlot.TypeRef) ? 1 : 0) == ResourceBlob.ReadInt32(416);
		}

        internal static void EnsureStrongNamed() {
			string expectedToken = "aWlImAWx5vA=";
			if (System.Environment.Version.Major >= ResourceBlob.ReadInt32(420))
            {
				if(!IsMonoRuntime()){
					NativeVerifier.VerifyPublicKey(expectedToken);
                    return;
                }      
            }
		    VerifyWithoutHost(expectedToken);
        }
    }
}
