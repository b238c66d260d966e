/*
 * Fetches the latest news through the injected client and converts the wrapped response into a
 * list of LatestNewModel with AutoMapper. Each call goes back to the client, since nothing is
 * stored between calls.
 */
using AutoMapper;
using pridelix.DTOs.Base;
using pridelix.DTOs.LatestNews;
using pridelix.Interfaces.Services.Clients;
using pridelix.Interfaces.Services.LatestNews;
using pridelix.Models.LatestNews;
using pridelix.Util.Constants;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace pridelix.Services.LatestNews
{
    public class LatestNewsService : ILatestNewsService
    {
        private readonly ILatestNewsClient LatestNewsClient;
        private readonly IMapper Mapper;

        public LatestNewsService(ILatestNewsClient latestNewsClient, IMapper mapper)
        {
            LatestNewsClient = latestNewsClient;
            Mapper = mapper;
        }

        public async Task<List<LatestNewModel>> FetchLatestNewsAsync(CancellationToken token)
        {
            var response = await LatestNewsClient.FetchLatestNews();

            // This works only if the AutoMapper configuration holds a map from
            // BaseDTO<LatestNewDTO> to List<LatestNewModel>. Without one, Map throws.
            return Mapper.Map<BaseDTO<LatestNewDTO>, List<LatestNewModel>>(response);
        }
    }
}
