/*
 * Turns the elections reply into a list of iframe strings. A missing reply, a missing list or an
 * empty list are all treated as a failure.
 */
using AutoMapper;
using pridelix.Helpers.CustomExceptions;
using pridelix.Interfaces.Services.Elections;
using pridelix.Interfaces.Services.Clients;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace pridelix.Services.Elections
{
    public class ElectionsService : IElectionService
    {
        private readonly IElectionsClient ElectionsClient;
        private readonly IMapper Mapper;

        public ElectionsService(IElectionsClient electionsClient, IMapper mapper)
        {
            ElectionsClient = electionsClient;
            Mapper = mapper;
        }

        public async Task<List<string>> GetResultsAsync(CancellationToken token = default)
        {
            var electionsDto = await ElectionsClient.GetElectionsAsync(token);

            // ElectionResultsException is thrown for a null reply, null Iframes or zero entries,
            // so callers never receive an empty list.
            if (electionsDto == null || electionsDto.Iframes == null || electionsDto.Iframes.Count == 0)
            {
                throw new ElectionResultsException("Unable to retrieve election results. Payload response data was empty.");
            }

            // A new list is built, so the caller's list is separate from the DTO's collection.
            return new List<string>(electionsDto.Iframes);
        }
    }
}
