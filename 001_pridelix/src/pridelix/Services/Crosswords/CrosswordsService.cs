using AutoMapper;
using pridelix.Helpers.CustomExceptions;
using pridelix.Interfaces.Services.Clients;
using pridelix.Interfaces.Services.Crosswords;
using pridelix.Models.Crosswords;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace pridelix.Services.Crosswords
{
    public class CrosswordsService : ICrosswordsService
    {
        private readonly ICrosswordsClient _crosswordsClient;
        readonly IMapper Mapper;

        public CrosswordsService(ICrosswordsClient crosswordsClient, IMapper mapper)
        {
            _crosswordsClient = crosswordsClient;
            Mapper = mapper;
        }

        public async Task<CrosswordModel> GetCrosswordsAsync(string date, bool clearCache = false, CancellationToken token = default)
        {
            var crosswordDto = await _crosswordsClient.GetCrosswordsAsync(date, token);

            if (crosswordDto == null)
            {
                throw new CrosswordException($"Unable to retrieve crossword for date '{date}'. Payload response data was empty.");
            }

            return Mapper.Map<CrosswordModel>(crosswordDto);
        }

        public async Task<IEnumerable<CrosswordIndexModel>> GetCrosswordsIndexAsync(CancellationToken token = default)
        {
            var crosswordIndexDto = await _crosswordsClient.GetCrosswordsIndexAsync(token);

            if (crosswordIndexDto == null)
            {
                throw new CrosswordException("Unable to retrieve crossword index. Payload response data was empty.");
            }

            return Mapper.Map<IEnumerable<CrosswordIndexModel>>(crosswordIndexDto);
        }
    }
}
