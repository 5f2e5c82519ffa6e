/*
 * Collects the highlight tokens for one name from a lookup keyed by token name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using SelriVel.UI.MailPreview;

namespace ValvoLio.Classes
{
    internal class CommonMethods
    {

        /// <summary>
        /// Tokens under the "" key come first, then those under p_tokenName. An empty array is
        /// returned when neither key exists or the lookup is null. A null p_tokenName makes
        /// ContainsKey throw, which is swallowed, so only the "" tokens come back.
        /// </summary>
        internal HighlightTokens[] GetToken(Dictionary<string, HighlightTokens[]> p_highlightTokens, string p_tokenName)
        {
            List<HighlightTokens> tokens = new List<HighlightTokens>();
            try
            {
                if (p_highlightTokens != null)
                {
                    if (p_highlightTokens.ContainsKey(""))
                    {
                        tokens.AddRange(p_highlightTokens[""]);
                    }
                    if (p_highlightTokens.ContainsKey(p_tokenName))
                    {
                        tokens.AddRange(p_highlightTokens[p_tokenName]);
                    }
                }
            }
            catch (Exception)
            {


            }
            finally
            {
                p_highlightTokens = null;
                p_tokenName = null;
            }
            return tokens.ToArray();
        }
    }
}
