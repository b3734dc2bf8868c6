using UnityEngine;

public class BonusCardPanel : MonoBehaviour
{
}// class BonusCardPanel
