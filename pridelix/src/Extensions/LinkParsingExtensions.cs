/*
 * Turns an HTML fragment into an ordered list of titled pieces, linked or not, for race
 * under-titles and quick links. Two precompiled regexes find anchors and strip tags.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using pridelix.Models.Polls;

namespace pridelix.Extensions
{
    public static class LinkParsingExtensions
    {
        /// <summary>
        /// Group 1 is the quoted href value and group 2 is the anchor's inner HTML. Singleline lets
        /// an anchor span lines.
        /// </summary>
        static readonly Regex Anchor = new Regex("<a\\s[^>]*?href\\s*=\\s*[\"']([^\"']*)[\"'][^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex Tag = new Regex("<[^>]+>");

        // Splits an under-title's HTML into its pieces: each anchor gives a title with its link, the text between
        // anchors gives titles without one (tags and "|" separators dropped).
        public static List<UnderTitleModel> ParseLinks(this string html)
        {
            var links = new List<UnderTitleModel>();
            var position = 0;
            // A null html throws here, so callers pass only non-blank text.
            foreach (Match match in Anchor.Matches(html))
            {
                // Example: 'Polls | <a href="/x">Ohio</a>' gives "Polls" and then "Ohio" with link
                // "/x"; the empty rest adds nothing.
                AddText(links, html.Substring(position, match.Index - position));
                links.Add(new UnderTitleModel { Title = Clean(match.Groups[2].Value), Link = WebUtility.HtmlDecode(match.Groups[1].Value) });
                position = match.Index + match.Length;
            }
            AddText(links, html.Substring(position));
            return links;
        }

        static void AddText(List<UnderTitleModel> links, string text)
        {
            // Trimming "|" and spaces drops separators, so "Polls |" becomes "Polls" and a lone
            // "|" is skipped.
            text = Clean(text).Trim('|', ' ');
            if (text.Length > 0)
                links.Add(new UnderTitleModel { Title = text });
        }

        /// <summary>
        /// Tags are removed before decoding, so an encoded &amp;lt;b&amp;gt; survives as visible
        /// text instead of being stripped.
        /// </summary>
        static string Clean(string html) => WebUtility.HtmlDecode(Tag.Replace(html, string.Empty)).Trim();
    }
}
