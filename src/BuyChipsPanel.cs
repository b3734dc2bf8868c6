using UnityEngine;

public class BuyChipsPanel : MonoBehaviour
{
}// class BuyChipsPanel
