/*
 * Fetches videos through the injected client and maps the Posts of the response to a list of
 * VideoModel with AutoMapper. Nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using pridelix.DTOs.Videos;
using System.Threading.Tasks;
using pridelix.Models.Videos;
using pridelix.Interfaces.Services.Clients;
using System.Threading;
using pridelix.Interfaces.Services.Videos;

namespace pridelix.Services.Videos
{
    public class VideosService : IVideosService
    {
        private readonly IVideosClient VideosClient;
        private readonly IMapper Mapper;

        public VideosService(IVideosClient videosClient, IMapper mapper)
        {
            VideosClient = videosClient;
            Mapper = mapper;
        }

        public async Task<List<VideoModel>> FetchVideosAsync(CancellationToken token)
        {
            var response = await VideosClient.GetVideoAsync();

            // Only Posts is mapped. A null response throws NullReferenceException here.
            return Mapper.Map<List<VideoDTO>, List<VideoModel>>(response.Posts);
        }
    }
}
