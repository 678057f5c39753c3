using UnityEngine;

//! a singleton holding the scene's named points (seats, marks to walk to)
public class PointManager : MonoBehaviour
{
    static PointManager Instance;

    public Transform[] Points;

    void Awake()
    {
        Instance = this;
    }

    public static PointManager GetInstance()
    {
        return Instance;
    }

    //! the first point of that name, null if there is none
    public Transform FindPoint(string Name)
    {
        foreach (Transform T in Points)
        {
            if (T.name == Name)
            {
                return T;
            }
        }
        return null;
    }
}
