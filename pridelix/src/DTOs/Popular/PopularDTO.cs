/*
 * Carries one popular item with its title, author, links, category and a nested MediaDTO; every
 * text field is kept as a raw string, so PubDate is never parsed into a date.
 */
using System.Text.Json.Serialization;
using pridelix.DTOs.Common;

namespace pridelix.DTOs.Popular
{
    public class PopularDTO
    {
        public string Title { get; set; }

        public string PubDate { get; set; }

        public string Author { get; set; }

        public string Description { get; set; }

        public string Link { get; set; }

        public string OriginalLink { get; set; }

        public string MobileLink { get; set; }

        public string Guid { get; set; }

        public string Category { get; set; }

        public string CategoryLink { get; set; }

        public MediaDTO Media { get; set; }
    }
}
