// Stand-in for the outside licensing library's licence manager: holds whether the product was
// unlocked in this process. An activation answer must carry the activation server's signature,
// which can't be checked here, so every answer is refused.
namespace Licensing
{
    public static class LicenseManager
    {
        public static bool IsUnlocked { get; private set; }

        public static int LogicalProcessorCount { get; set; }

        public static void Unlock()
        {
            IsUnlocked = true;
        }

        public static bool ValidateLicenseResponse(LicenseRequestBase request, string response)
        {
            return false;
        }
    }
}
