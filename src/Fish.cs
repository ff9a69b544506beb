using DG.Tweening;
using UnityEngine;

/// <summary>
/// Empty component: Start and Update do nothing, so it adds no behaviour.
/// </summary>
public class Fish : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

  
}
