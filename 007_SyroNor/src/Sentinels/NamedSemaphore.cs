/*
 * Builds a WaitHandle around a handle returned by an external call given the initial count,
 * maximum count and name, so it can be waited on; Release() forwards a count of one.
 */
namespace Sentinels {
   internal class NamedSemaphore : global::System.Threading.WaitHandle {
      internal NamedSemaphore(int initialCount, int maximumCount, string name) {
         var handle = c5836c945d8723501adb9ef22c79978f0.ce13c10880bec10612a8fde6496af52ae(global::System.IntPtr.Zero, initialCount, maximumCount, name);
         this.Handle = handle;
      }
         internal int Release() {
            return Release(1);
         }
         internal int Release(int releaseCount) {
            var previousCount = 0;
            // A false result throws a bare Exception; otherwise the value the call wrote to
            // previousCount is returned.
            if (!c5836c945d8723501adb9ef22c79978f0.c7ac7a964ddd2a4685f141c63fbcceae7(this.Handle, releaseCount, out previousCount)) {
               throw new global::System.Exception();
            }
            return previousCount;
         }
   }
}
