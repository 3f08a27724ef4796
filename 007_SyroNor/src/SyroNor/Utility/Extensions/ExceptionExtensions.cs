using System;
using System.Text;

namespace SyroNor.Utility.Extensions
{
    /// <summary>
    /// Extension methods for exceptions.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The message of the exception followed by the messages of its inner exceptions.
        /// </summary>
        public static string FullMessage(this Exception exception)
        {
            StringBuilder text = new StringBuilder();
            for (Exception e = exception; e != null; e = e.InnerException)
            {
                if (text.Length > 0)
                    text.Append(" ---> ");
                text.Append(e.Message);
            }
            return text.ToString();
        }
    }
}
