using System.Collections.Generic;

//! the state of a game: flags, tasks and inventory
public class SaveGameData
{
    protected Dictionary<PublicConstants.EpisodeFlag, bool> Flags = new Dictionary<PublicConstants.EpisodeFlag, bool>();
    protected Dictionary<PublicConstants.EpisodeTask, GameTask> Tasks = new Dictionary<PublicConstants.EpisodeTask, GameTask>();
    protected List<PublicConstants.ItemType> Inventory = new List<PublicConstants.ItemType>();

    //! a flag never set reads false
    public bool GetFlag(PublicConstants.EpisodeFlag F)
    {
        bool bValue;
        Flags.TryGetValue(F, out bValue);
        return bValue;
    }

    public void SetFlag(PublicConstants.EpisodeFlag F, bool bValue)
    {
        Flags[F] = bValue;
    }

    //! the tasks the player has, by task
    public Dictionary<PublicConstants.EpisodeTask, GameTask> GetTaskMap()
    {
        return Tasks;
    }

    /// <summary>
    /// Unstarted where the task or the sub-task is not in the map, Complete where the sub-task is
    /// completed, else Active.
    /// </summary>
    public PublicConstants.TaskState GetSubTaskState(PublicConstants.EpisodeTask Task, PublicConstants.EpisodeSubTask SubTask)
    {
        GameTask T;
        GameSubTask ST;

        if (!Tasks.TryGetValue(Task, out T) || !T.SubTasks.TryGetValue(SubTask, out ST))
        {
            return PublicConstants.TaskState.Unstarted;
        }

        if (ST.Completed)
        {
            return PublicConstants.TaskState.Complete;
        }

        return PublicConstants.TaskState.Active;
    }

    public void AddItemToInventory(PublicConstants.ItemType Item)
    {
        Inventory.Add(Item);
    }

    public List<PublicConstants.ItemType> GetInventory()
    {
        return Inventory;
    }
}
