/*
 * Wraps the Item list of PopularDTO entries that each time window in RootPopularDto points to.
 */
using System.Collections.Generic;

namespace pridelix.DTOs.Popular
{
    public class PopularListDto
    {
        public List<PopularDTO> Item { get; set; }
    }
}
