/*
 * Holds the name, email and comment text a user supplies with feedback.
 */
using System.Windows;
using System.Windows.Controls;

namespace PropertyWizard.Abstract
{
    internal interface IFeedback
    {
        string Name { set; get; }
        string Email { set; get; }
        string Comments { set; get; }
    }
}
