/*
 * When it wakes, destroys every collider on this object and its children. Then, in Start, it
 * unloads unused assets and waits frame by frame until that finishes.
 */
using UnityEngine;
using System.Collections;

public class fpsFixer : MonoBehaviour
{
    public bool removeMaterials;
    public bool replaceShader;
    public bool removeContourDrawable = true;

    void Awake()
    {
        Shader shader = Shader.Find("Unlit/Transparent");
        Renderer[] renderers = GetComponentsInChildren<Renderer>();

        Collider[] colliders = GetComponentsInChildren<Collider>();
        foreach (Collider collider in colliders)
        {
            Collider.Destroy(collider);
        }
    }

    IEnumerator Start()
    {
        AsyncOperation complete = Resources.UnloadUnusedAssets();
        do
        {
            // Yielding null resumes on the next frame, so the loop polls isDone once per frame.
            yield return null;
        } while (!complete.isDone);
        yield break;
    }
}
