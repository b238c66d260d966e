/*
 * Holds a thumbnail's URL and size; Height and Width are typed object, so they keep whatever type
 * is assigned to them.
 */
using System;

namespace pridelix.Models.Common
{
    public class ThumbnailModel
    {
        public string Url { set; private get; }
        public Object Height { set; private get; }
        public Object Width { set; private get; }
    }
}
