using UnityEngine;

public class PromotionPanel : MonoBehaviour
{
}// class PromotionPanel
