/*
 * On enable, uses the reported system memory in megabytes to remove low-memory objects and choose
 * a quality level.
 */
using UnityEngine;

public class testram : MonoBehaviour {

    public bool isdes = false;
    public bool IsQualityLevel = false;

    void OnEnable()
    {
        if (isdes)
        {
            // Below 512 destroys the object; exactly 512 keeps it.
            if (Mathf.Abs((float)SystemInfo.systemMemorySize) < 512)
            {
                DestroyImmediate(this.gameObject);
            }
        }
        if (IsQualityLevel)
        {
            // Memory above 512 selects quality index 5; 512 or less selects index 0.
            if (Mathf.Abs((float)SystemInfo.systemMemorySize) > 512)
            {
                QualitySettings.SetQualityLevel(5); 
            }
            else
            {
                QualitySettings.SetQualityLevel(0);
            }
        }

        
    }
    void OnGUI()
    {
       
    }
}
