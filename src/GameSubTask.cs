//! one step of a task in the save
public class GameSubTask
{
    public bool Completed;
    public PublicConstants.EpisodeSubTask SubTask;
}
