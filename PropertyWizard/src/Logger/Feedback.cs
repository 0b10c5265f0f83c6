/*
 * Holds a settable name, email and comments, any of which may be null.
 */
using PropertyWizard.Abstract;

namespace PropertyWizard.Logger
{
    public class Feedback : IFeedback
    {
        public string? Name { get; set; }

        public string? Email { get; set; }

        public string? Comments { get; set; }
    }
}
