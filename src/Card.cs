/*
 * Displays one selectable card by copying a supplied caption and sprite into its text and image
 * fields.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
    public TextMeshProUGUI text;//卡片文本
    public Image image;//卡片图片

    public void SetCard(string txt, Sprite sprite)//用外部的文本和图片设置自己的图片和文本
    {
        text.text = txt;
        image.sprite = sprite;
    }
}
