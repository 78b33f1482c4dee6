/*
 * Holds window dimensions for derived view models; the setters raise no change notifications.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Brireno.ViewModels;

internal class ViewModelBase : ObservableObject
{
    public int WindowWidth { get; protected set; }
    public int WindowHeight { get; set; }
}
