/*
 * Saves a screenshot at twice the screen resolution as a numbered PNG in a Screenshots folder
 * under the persistent data path each time the K key is released, creating the folder on first
 * use.
 */
using UnityEngine;
using System.IO;

public class Screenshot : MonoBehaviour
{
    protected string FilenameRoot;
    protected int NextScreen = 1;
    void Awake()
    {
        // Screenshots are numbered from 0; the first missing number becomes the next file, and
        // each shot skips numbers already taken.
        FilenameRoot = Application.persistentDataPath+"/Screenshots/";
        EnsureDirectoryExists();
        bool bFilesExist = true;
        int CurrentScreen = -1;
        while (bFilesExist)
        {
            CurrentScreen++;
            if (!File.Exists(FilenameRoot+"Screen"+CurrentScreen+".png"))
            {
                bFilesExist = false;
            }
        
        }
        
        // With Screen0 and Screen1 on disk, the loop stops at 2, so the first capture is named
        // Screen2.
        NextScreen = CurrentScreen;
    }
    
    private void EnsureDirectoryExists()
    {
        if (!Directory.Exists(FilenameRoot))
        {
            Directory.CreateDirectory(FilenameRoot);
        }
    }
    
    void LateUpdate()
    {
        if (Input.GetKeyUp(KeyCode.K))
        {
            while (File.Exists(FilenameRoot+"Screen"+NextScreen+".png"))
            {
                NextScreen++;
            }
            // The counter is advanced right after the capture, so the next press does not depend
            // on this file already being on disk.
            Application.CaptureScreenshot(FilenameRoot+"Screen"+NextScreen+".png",2);
            NextScreen++;
        }
    }
    
    
}
