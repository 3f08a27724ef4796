/*
 * Holds one mutable static XElement field, set to null at start and shared by every caller.
 */
namespace Sentinels {
   internal sealed class ElementHolder {
      internal static global::System.Xml.Linq.XElement Element = null;
   }
}
