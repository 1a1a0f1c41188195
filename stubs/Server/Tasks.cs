// Stand-in for the game server: daily tasks and achievements, the task-complete push and its share bonus, daily sign-in.
using System;
using System.Collections.Generic;
using Platform.Net;

namespace Server
{
    public partial class GameServer
    {
        private void RegisterTasks()
        {
        }
    }
}
