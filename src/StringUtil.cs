namespace com.sap.nw.nwbc.util
{
    public static class StringUtil
    {
        /// <summary>
        /// True for a string that is neither null nor empty. Safe to call on a null string.
        /// </summary>
        public static bool IsSet(this string x)
        {
            return !string.IsNullOrEmpty(x);
        }
    }
}
