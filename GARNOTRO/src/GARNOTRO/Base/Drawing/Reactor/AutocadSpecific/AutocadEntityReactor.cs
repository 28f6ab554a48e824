/*
 * Adds nothing to EntityReactor, so registrations use the base class dictionary unchanged.
 */
namespace GARNOTRO.Base.Drawing.Reactor.AutocadSpecific
{
    public class AutocadEntityReactor : EntityReactor
    {
        public AutocadEntityReactor()
        {
        }
    }
}
