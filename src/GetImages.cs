/*
 * Asks Unity to unload assets nothing references any more; the unloading runs asynchronously.
 */
using UnityEngine;

public class GetImages
{
    public static void ReleaseAllImages()
    {
        Resources.UnloadUnusedAssets();
    }
}
