/*
 * Refit contract for the site menu. The JSON root must be an array, because it is deserialised
 * straight into a list of MenuDto.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using pridelix.DTOs.Common;

namespace pridelix.Interfaces.Api
{

    [Headers("Content-Type: application/json", "Cache-Control: no-cache, no-store, must-revalidate")]
    public interface IMenuApi
    {
        [Get("/json/menu/daldefen_db_menu.json")]
        Task<List<MenuDto>> GetMenuAsync();
    }
}
