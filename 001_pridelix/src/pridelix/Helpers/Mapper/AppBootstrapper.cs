using AutoMapper;
using pridelix.DTOs.Polls;
using pridelix.ExtensionMethods;
using pridelix.Helpers.Extensions;
using pridelix.Models.Polls;

namespace pridelix.Helpers.Mapper
{
    public static class AppBootstrapper
    {
        // Built once by Configure (App.RegisterTypes) and registered in the container.
        public static IMapper Mapper { get; private set; }

        public static void Configure()
        {
            Mapper = new MapperConfiguration(cfg =>
            {
                // DTO -> model maps: each area adds its CreateMap lines here.
            }).CreateMapper();
        }
    }
}
