/*
 * Generic envelope for feeds shaped as an rss object that holds an item list.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Base
{
    public class BaseDTO<T>
    {
        public RSSDTO<T> Rss { get; set;}
    }

    public class RSSDTO<T>
    {
        public List<T> Item { get; set; }
    }
}
