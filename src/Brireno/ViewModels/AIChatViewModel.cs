/*
 * Sets the AI chat window's fixed initial size to 750 by 630.
 */
namespace Brireno.ViewModels;

internal class AiChatViewModel : ViewModelBase
{
    public AiChatViewModel()
    {
        WindowWidth = 750;
        WindowHeight = 630;
    }
}
