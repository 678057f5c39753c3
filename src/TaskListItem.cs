/*
 * Groups one task's title button with the bullet sprites and labels that describe it.
 */
using UnityEngine;

public class TaskListItem
{
    public TaskListTitleButton Button;
    public UISprite[] Bullets;
    public UILabel[] Labels;
}
