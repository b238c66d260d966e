using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using pridelix.Models.Crosswords;

namespace pridelix.Utils
{
    // The result of an operation: whether it worked, why not, and what it gave.
    public class OperationResult<T>
    {
        /// <summary>
        /// Fail results carry only Message, and Success results carry only Element.
        /// </summary>
        public bool IsSuccessful { get; set; }
        public string Message { get; set; }
        public T Element { get; set; }

        public static OperationResult<T> Success(T element) => new OperationResult<T> { IsSuccessful = true, Element = element };
        public static OperationResult<T> Fail(string message) => new OperationResult<T> { IsSuccessful = false, Message = message };
    }

    // The answer of ICrosswordsService.IsValidated: the crossword was already checked after a complete attempt.
    public class ValidationResult : OperationResult<bool>
    {
        /// <summary>
        /// The Success and Fail factories create the base type and never set this flag, so it is
        /// set by hand and starts false.
        /// </summary>
        public bool IsValidated { get; set; }
    }

    public static class Logger
    {
        /// <summary>
        /// Debug.WriteLine is dropped from release builds; the returned task is always already
        /// complete.
        /// </summary>
        public static Task LogErrorAsync(string message)
        {
            Debug.WriteLine($"[crosswords] {message}");
            return Task.CompletedTask;
        }
    }

    public static class GridHelper
    {
        // Copies the person's letters of the guessed fields onto the matching grid fields (same row and column).
        public static OperationResult<bool> FillCrosswordField(IEnumerable<CrosswordFieldModel> fields, IEnumerable<CrosswordFieldModel> guess)
        {
            if (fields == null || guess == null)
                return OperationResult<bool>.Fail("No crossword fields to fill");
            // Guessed fields without a word are skipped. For each guess, the first grid field at
            // the same row and column receives its letters.
            foreach (var item in guess.Where(g => g.Word != null))
            {
                var field = fields.FirstOrDefault(f => f.Word != null && f.Word.Row == item.Word.Row && f.Word.Column == item.Word.Column);
                // Nothing is copied when both sides are the same word object, for example when
                // guess is the grid itself.
                if (field != null && !ReferenceEquals(field.Word, item.Word))
                    field.Word.Text = item.Word.Text;
            }
            return OperationResult<bool>.Success(true);
        }
    }
}
