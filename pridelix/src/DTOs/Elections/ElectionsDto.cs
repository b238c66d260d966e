/*
 * Holds a list of iframe strings under the JSON key iframes.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Elections
{
    public class ElectionsDto
    {

        [JsonPropertyName("iframes")]
        public List<string> Iframes { get; set; }

    }
}
