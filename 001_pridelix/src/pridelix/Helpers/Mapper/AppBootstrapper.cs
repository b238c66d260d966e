using AutoMapper;
using pridelix.DTOs.Polls;
using pridelix.ExtensionMethods;
using pridelix.Helpers.Extensions;
using pridelix.Models.Polls;

namespace pridelix.Helpers.Mapper
{
    public static class AppBootstrapper
    {
        public static void Configure()
        {
        }
    }
}
