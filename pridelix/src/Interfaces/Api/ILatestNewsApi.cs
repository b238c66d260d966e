/*
 * Refit contract for the latest news feed. It uses the rss envelope like the home feed, so callers
 * read the entries from Rss.Item.
 */
using System;
using System.Threading.Tasks;
using Refit;
using pridelix.DTOs.Base;
using pridelix.DTOs.LatestNews;

namespace pridelix.Interfaces.Api
{
    [Headers("Content-Type: application/json", "Cache-Control: no-cache, no-store, must-revalidate")]
    public interface ILatestNewsApi
    {
        [Get("/json/mobile/latest_news/latest_news.js")]
        Task<BaseDTO<LatestNewDTO>> GetLatestNewsAsync();
    }
}
