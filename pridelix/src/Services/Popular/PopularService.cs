/*
 * Loads the popular-articles data through the injected client and maps it with AutoMapper. For
 * offline display it flattens the mapped model into one list, where each item is tagged with the
 * period it belongs to.
 */
using AutoMapper;
using pridelix.DTOs.Popular;
using pridelix.Interfaces.Services.Clients;
using pridelix.Interfaces.Services.Popular;
using pridelix.Models.Popular;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using pridelix.Util.Constants;

namespace pridelix.Services.Popular
{
    public class PopularService : IPopularService
    {
        private readonly IPopularClient PopularClient;
        private readonly IMapper Mapper;

        public PopularService(IPopularClient popularClient, IMapper mapper) =>
            (PopularClient, Mapper) = (popularClient, mapper);

        public async Task<RootPopularModel> FetchPopularAsync(CancellationToken token)
        {
            var response = await PopularClient.FetchPopular();

            // Only the first root DTO in the returned list is used. An empty list passes null to
            // the mapper, and a null list makes FirstOrDefault throw.
            return Mapper.Map<RootPopularDto, RootPopularModel>(response.FirstOrDefault());
        }

        /// <summary>
        /// The last-24-hours items come first, followed by the last-7-days items. For example, 3
        /// and 2 items give 5 entries, and the first three are tagged "Last 24 Hours". A null model
        /// or a null section adds nothing.
        /// </summary>
        public List<PopularModel> LoadOffline(RootPopularModel rootPopularModel)
        {
            var list = new List<PopularModel>();
            AddSection(list, rootPopularModel?.Last24Hours, "Last 24 Hours");
            AddSection(list, rootPopularModel?.Last7Days, "Last 7 Days");
            return list;
        }

        static void AddSection(List<PopularModel> list, PopularListModel section, string placement)
        {
            foreach (var item in section?.Item ?? new List<PopularModel>())
            {
                // The items are changed in place, so the passed model's own items keep the
                // placement.
                item.Placement = placement;
                list.Add(item);
            }
        }
    }
}
