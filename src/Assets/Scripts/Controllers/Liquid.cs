using UnityEngine;

public class Liquid : MonoBehaviour
{
    public GameObject LiquidLine;      //The water line, its collider is the liquid's area
    public GameObject LiquidColour;    //The liquid's body
}
