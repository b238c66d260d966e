/*
 * Image URL with its size. Height and Width are typed object, so any JSON value kind deserialises
 * into them.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Common
{
    public class ThumbnailDTO
    {
        public string Url { get; set; }

        public object Height { get; set; }

        public object Width { get; set; }
    }
}
