using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Requires an Image on this object; Start sets its fill to a random value from 0.2 to 0.9, both
/// ends included.
/// </summary>
public class loadingBar : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //set the fill amount of the loading bar to a random variable
        gameObject.GetComponent<Image>().fillAmount = Random.Range(0.2f, 0.9f);
    }

    // Update is called once per frame
    void Update()
    {

    }

}
