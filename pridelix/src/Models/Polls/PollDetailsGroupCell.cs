/*
 * Pairs one row's column values with the colour used for that row.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace pridelix.Models.Polls
{
    public class PollDetailsGroupCell
    {
        public List<PoolDetailsColumn> PollDetails { get; set; }

        public Color RowColor { get; set; }
    }
}
