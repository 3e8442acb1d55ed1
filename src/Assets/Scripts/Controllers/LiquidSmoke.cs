using UnityEngine;

public class LiquidSmoke : MonoBehaviour
{
    //Stretch the smoke over the liquid's width
    public void SetLavaSmokeSize(float width)
    {
        transform.localScale = new Vector3(width, 1f, 1f);
    }
}
