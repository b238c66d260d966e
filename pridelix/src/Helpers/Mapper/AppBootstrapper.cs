/*
 * Builds the AutoMapper IMapper that turns the app's DTO types into their model counterparts.
 * Configure fills the static Mapper property, and ContainerRegistryExtension.RegisterInstances
 * puts that same instance into the container, so Configure has to run before registration. Most
 * maps are plain CreateMap calls, which match members by name. The two feed types go through
 * CreateFeedMap, which also adds a map from a whole feed to a list of item models.
 */
using AutoMapper;
using pridelix.DTOs.Polls;
using pridelix.Helpers.Extensions;
using pridelix.Models.Polls;

namespace pridelix.Helpers.Mapper
{
    public static class AppBootstrapper
    {
        // Built once by Configure (App.RegisterTypes) and registered in the container.
        public static IMapper Mapper { get; private set; }

        /// <summary>
        /// Each call builds a fresh configuration and replaces Mapper; anything already holding the
        /// earlier instance, such as the container, keeps the old one.
        /// </summary>
        public static void Configure()
        {
            // CreateMapper produces the mapper from a configuration that cannot be changed
            // afterwards, so every pair the app maps has to be declared inside this lambda.
            // Mapping a pair that is not declared throws at the Map call.
            Mapper = new MapperConfiguration(cfg =>
            {
                // DTO -> model maps.
                // Polls: latest polls, under-titles, quick links, a race's poll details, today in history.
                cfg.CreateMap<ElectionDTO, ElectionModel>();
                cfg.CreateMap<PollDTO, PollModel>();
                cfg.CreateMap<CandidateDTO, CandidateModel>();
                cfg.CreateMap<PollUnderTitleDto, PollUnderTitleModel>();
                cfg.CreateMap<RootQuickLinksDto, RootQuickLinksModel>();
                cfg.CreateMap<QuickLinksDto, QuickLinksModel>();
                cfg.CreateMap<PollDropdownDto, PollDropdownModel>();
                cfg.CreateMap<PollDetailsResponse, CompletePoolDetailsModel>();
                cfg.CreateMap<PollDetailsDTO, PollDetailsModel>();
                cfg.CreateMap<SpreadDTO, SpreadModel>();
                cfg.CreateMap<SnapshotDto, SnapshotModel>();
                cfg.CreateMap<pridelix.DTOs.Common.RaceWithHistoryDayResponse, pridelix.DTOs.Common.RaceWithHistoryDayModel>();
                // HistoryDayModel.Races holds RaceModel items and RaceModel.SpreadArr holds a
                // SpreadArrModel. These nested members are filled through the Race and SpreadArr
                // maps, which only need to be in the same configuration; the order of the
                // CreateMap calls does not matter.
                cfg.CreateMap<pridelix.DTOs.Common.HistoryDayResponse, pridelix.Models.Common.HistoryDayModel>();
                cfg.CreateMap<pridelix.DTOs.Common.Race, pridelix.Models.Common.RaceModel>();
                cfg.CreateMap<pridelix.DTOs.Common.SpreadArr, pridelix.Models.Common.SpreadArrModel>();
                // Crosswords: the index, a puzzle and its hints.
                cfg.CreateMap<pridelix.DTOs.Crosswords.CrosswordIndexDto, pridelix.Models.Crosswords.CrosswordIndexModel>();
                cfg.CreateMap<pridelix.DTOs.Crosswords.HintDto, pridelix.Models.Crosswords.HintModel>();
                cfg.CreateMap<pridelix.DTOs.Crosswords.CrosswordDto, pridelix.Models.Crosswords.CrosswordModel>();
                // Content: home, latest news, popular, videos, menu.
                CreateFeedMap<pridelix.DTOs.Home.HomeItemDTO, pridelix.Models.Home.HomeItemModel>(cfg);
                CreateFeedMap<pridelix.DTOs.LatestNews.LatestNewDTO, pridelix.Models.LatestNews.LatestNewModel>(cfg);
                cfg.CreateMap<pridelix.DTOs.Popular.PopularDTO, pridelix.Models.Popular.PopularModel>();
                cfg.CreateMap<pridelix.DTOs.Popular.PopularListDto, pridelix.Models.Popular.PopularListModel>();
                cfg.CreateMap<pridelix.DTOs.Popular.RootPopularDto, pridelix.Models.Popular.RootPopularModel>();
                cfg.CreateMap<pridelix.DTOs.Videos.VideoDTO, pridelix.Models.Videos.VideoModel>();
                cfg.CreateMap<pridelix.DTOs.Videos.RelatedVideoDTO, pridelix.Models.Videos.RelatedVideoModel>();
                cfg.CreateMap<pridelix.DTOs.Videos.AuthorInfoDTO, pridelix.Models.Videos.AuthorInfoModel>();
                cfg.CreateMap<pridelix.DTOs.Videos.AuthorVideoDTO, pridelix.Models.Videos.AuthorVideoModel>();
                cfg.CreateMap<pridelix.DTOs.Common.MenuDto, pridelix.Models.Common.MenuModel>();
                cfg.CreateMap<pridelix.DTOs.Common.ListDto, pridelix.Models.Common.ListModel>();
                cfg.CreateMap<pridelix.DTOs.Common.ListRowDto, pridelix.Models.Common.ListRowModel>();
            }).CreateMapper();
        }

        // An item's map, and its feed's (the RSS items of a BaseDTO) to the list of the items' models.
        static void CreateFeedMap<TItemDto, TItemModel>(IMapperConfigurationExpression cfg)
        {
            cfg.CreateMap<TItemDto, TItemModel>();
            // The converter maps Rss.Item through context.Mapper, which uses the item map
            // registered just above. A null Rss makes the mapping fail with an exception. A null
            // Item list comes back as an empty list, which is AutoMapper's default handling of
            // null collections.
            cfg.CreateMap<pridelix.DTOs.Base.BaseDTO<TItemDto>, System.Collections.Generic.List<TItemModel>>()
                .ConvertUsing((src, dest, context) => context.Mapper.Map<System.Collections.Generic.List<TItemModel>>(src.Rss.Item));
        }
    }
}
