/*
 * Fetches the menu through the injected client and maps the returned MenuDto list to MenuModel
 * items with AutoMapper, with nothing kept between calls.
 */
using AutoMapper;
using pridelix.Interfaces.Services.Menu;
using pridelix.Models.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using pridelix.Util.Constants;
using System.Threading;
using pridelix.Interfaces.Services.Clients;
using pridelix.DTOs.Common;

namespace pridelix.Services.Menu
{
    public class MenuService : IMenuService
    {
        private readonly IMenuClient MenuClient;
        private readonly IMapper Mapper;

        public MenuService(IMenuClient menuClient, IMapper mapper)
        {
            MenuClient = menuClient;
            Mapper = mapper;
        }

        public async Task<List<MenuModel>> FetchMenuAsync(CancellationToken token)
        {
            var response = await MenuClient.FetchMenu();

            // The list-to-list map relies on a MenuDto to MenuModel element map in the AutoMapper
            // configuration.
            return Mapper.Map<List<MenuDto>, List<MenuModel>>(response);
        }
    }
}
