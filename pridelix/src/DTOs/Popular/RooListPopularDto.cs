/*
 * Declares an empty class; with default options, deserializing into it skips every incoming field.
 */
namespace pridelix.DTOs.Popular
{
    public class RooListPopularDto
    {
    }
}
