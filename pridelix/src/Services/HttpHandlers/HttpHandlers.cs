using System.Net.Http;

namespace pridelix.Services.HttpHandlers
{
    // The clients' handlers: each passes the request straight through to the network.
    public class PassThroughHttpHandler : DelegatingHandler
    {
        /// <summary>
        /// A DelegatingHandler with no inner handler throws when sent a request; each instance
        /// creates its own HttpClientHandler.
        /// </summary>
        public PassThroughHttpHandler() => InnerHandler = new HttpClientHandler();
    }

    public class DALDEFENHomeHtmlHttpHandler : PassThroughHttpHandler { }

    public class DALDEFENGraphQLHttpHandler : PassThroughHttpHandler { }

    public class ElectionsHttpHandler : PassThroughHttpHandler { }

    public class LatestNewsHttpHandler : PassThroughHttpHandler { }

    public class MenuHttpHandler : PassThroughHttpHandler { }
}
