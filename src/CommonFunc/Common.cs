using System;

namespace CommonFunc
{
    public static class Common
    {
        /// <summary>
        /// A new GUID as text, used as the id of inserted rows.
        /// </summary>
        public static string GetUUID()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
