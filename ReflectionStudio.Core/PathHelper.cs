using System;

namespace Corporate.Utility
{
    public static class PathHelper
    {
        /// <summary>The folder that the application runs from.</summary>
        public static string ApplicationPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
    }
}
