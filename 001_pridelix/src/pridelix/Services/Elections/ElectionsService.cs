using AutoMapper;
using pridelix.Helpers.CustomExceptions;
using pridelix.Interfaces.Services.Elections;
using pridelix.Services.Clients;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace pridelix.Services.Elections
{
    public class ElectionsService : IElectionService
    {
        private readonly ElectionsClient ElectionsClient;
        private readonly IMapper Mapper;

        public ElectionsService(ElectionsClient electionsClient, IMapper mapper)
        {
            ElectionsClient = electionsClient;
            Mapper = mapper;
        }

        public async Task<List<string>> GetResultsAsync(CancellationToken token = default)
        {
            var electionsDto = await ElectionsClient.GetElectionsAsync(token);

            if (electionsDto == null || electionsDto.States == null || electionsDto.States.Count == 0)
            {
                throw new ElectionResultsException("Unable to retrieve election results. Payload response data was empty.");
            }

            List<string> stateResults = new();
            foreach (var state in electionsDto.States)
            {
                foreach (var election in state.Elections)
                {
                    stateResults.Add($"{state.State} {election.BallotName}");
                }
            }

            return stateResults;
        }
    }
}
