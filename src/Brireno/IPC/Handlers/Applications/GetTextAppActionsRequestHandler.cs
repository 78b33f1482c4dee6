/*
 * Holds a list of AppAction values in a get-only property that is set once through the constructor
 * and is serialized under the name actions.
 */
using System.Collections.Generic;
using static Brireno.HostAPI.AppActions.AppActions;

namespace Brireno.IPC.Handlers.Applications;

public class GetTextAppActionsRequestHandler
{
    public class Output
    {
        public List<AppAction> actions { get; }

        public Output(List<AppAction> actions)
        {
            this.actions = actions;
        }
    }
}
