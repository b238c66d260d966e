using AutoMapper;
using pridelix.DTOs.Popular;
using pridelix.Interfaces.Services.Clients;
using pridelix.Interfaces.Services.Popular;
using pridelix.Models.Popular;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using pridelix.Util.Constants;
using pridelix.Util.Extensions;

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

            var popular = new RootPopularModel
            {
                Title = Constants.PopularPostTitle,
                Popular = Mapper.Map<List<RootPopularDto>, List<PopularModel>>(response)
            };

            return popular;
        }
    }
}
