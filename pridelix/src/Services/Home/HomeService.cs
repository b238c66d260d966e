/*
 * Fetches the home feed through the injected home client and hands the wrapped response to
 * AutoMapper, which turns it into the list of HomeItemModel the caller gets. Nothing is cached
 * between calls.
 */
using AutoMapper;
using pridelix.DTOs.Base;
using pridelix.DTOs.Home;
using pridelix.Interfaces.Services.Clients;
using pridelix.Interfaces.Services.Home;
using pridelix.Models.Home;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace pridelix.Services.Home
{
    public class HomeService : IHomeService
    {
        private readonly IHomeClient HomeClient;
        private readonly IMapper Mapper;

        public HomeService(IHomeClient homeClient, IMapper mapper)
        {
            HomeClient = homeClient;
            Mapper = mapper;
        }

        public async Task<List<HomeItemModel>> FetchHomeItemsAsync(CancellationToken token)
        {
            var response = await HomeClient.GetHomeAsync();

            // The BaseDTO<HomeItemDTO> to List<HomeItemModel> pair must be set up in the
            // AutoMapper configuration, or Map throws at run time.
            return Mapper.Map<BaseDTO<HomeItemDTO>, List<HomeItemModel>>(response);
        }
    }
}
