namespace SyroNor.Utility.Xml
{
    // 005 imports this class by name but calls nothing from it (its one caller,
    // SignatureVerification.cs, is out of the build); this keeps the type present so those files compile.
    public static class XmlUtility
    {
    }
}
