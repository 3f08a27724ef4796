/*
 * Exception type that carries only a message string to System.Exception.
 */
namespace A
{
	internal class MXY : System.Exception
	{
		public MXY(string e) : base(e)
		{
		}
	}
}
