/*
 * Replaces each platform newline in a string with an HTML line break, returning null or empty
 * input unchanged.
 */
using System;

namespace Org.Utils
{
    public static class HtmlHelper
    {
        public static string WhiteSpaceToHtml(string StringToConvert)
        {
            string sVal = StringToConvert;

            if (!String.IsNullOrEmpty(sVal))
                sVal = sVal.Replace(Environment.NewLine, "<br />");

            return sVal;
        }
    }
}
