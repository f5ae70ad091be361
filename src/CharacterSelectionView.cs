/*
 * Sets the scroll range from panel spacing. With four panels 2 units apart, positionMin sits 6
 * units along -right from positionMax. Fewer than two panels leaves the range unset.
 */
using UnityEngine;

public class CharacterSelectionView : TackMobile
{
  
    // Use this for initialization
    void Start()
    {
        if (itemPanels.Length < 2) return;

        esView = GetComponent<EasyScrollView>();

        unitWidth = Mathf.Abs((itemPanels[1].transform.position - itemPanels[0].transform.position).x);

        esView.positionMax = transform.position;

        esView.positionMin = esView.positionMax - unitWidth * (itemPanels.Length - 1) * transform.right;
    }
}
