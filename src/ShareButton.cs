using UnityEngine;
using UnityEngine.SceneManagement;
using Mage;

/// <summary>
/// Both references are only held. No behaviour runs here.
/// </summary>
public class ShareButton : MonoBehaviour
{
    public GameObject sharewx;
    public GameObject reload;

    void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

}
