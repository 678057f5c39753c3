using System.Collections.Generic;

//! a task in the save, with its sub-tasks
public class GameTask
{
    public bool Completed;
    public Dictionary<PublicConstants.EpisodeSubTask, GameSubTask> SubTasks = new Dictionary<PublicConstants.EpisodeSubTask, GameSubTask>();
}
