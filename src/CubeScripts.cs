using UnityEngine;

public class CubeScripts : MonoBehaviour
{
    /// <summary>
    /// Renames children 1 to 56 to "_1" … "_56". Child 0 keeps its name, and the object needs at
    /// least 57 children or GetChild throws.
    /// </summary>
    void Start()
    {
        for (int i = 56; i > 0; i--)
        {
            gameObject.transform.GetChild(i).gameObject.name = "_" + i;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
