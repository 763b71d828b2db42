/*
 * Lays out items left to right in a content panel that grows sideways, and pools them for reuse.
 * Each new item sits at the current content width, which then grows by the item's width plus 10
 * padding. ClearContents hides every item into the cache and resets the width; Create takes items
 * back from the cache before it instantiates new ones.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI; // Required when Using UI elements.
using UnityEngine.Events;

public class ScrollableContentPanel : MonoBehaviour {
    public GameObject contentPrefab;
    public GameObject contentPanel;
    
    private int count;

    private int padding = 10;

    public List<GameObject> cachedContents;

    public ScrollableContentPanel() {

        cachedContents = new List<GameObject>();
    }

    public void Add(GameObject newContent) {
        
        newContent.transform.SetParent(contentPanel.transform);
        newContent.transform.localScale = Vector3.one;
        // The width step uses the prefab's width, not the new item's.
        newContent.GetComponent<RectTransform>().localPosition = Vector3.right * contentPanel.GetComponent<RectTransform>().sizeDelta.x;
        contentPanel.GetComponent<RectTransform>().sizeDelta = Vector3.right * (contentPanel.GetComponent<RectTransform>().sizeDelta.x + contentPrefab.GetComponent<RectTransform>().sizeDelta.x + padding);
    }

    public GameObject Create() {

        GameObject newObj = null;

        // Pooled items are reused first; ClearContents fills the pool from the last child to the
        // first.
        if (cachedContents.Count > 0) {
            newObj = cachedContents[0];
            cachedContents.Remove(newObj);
        } else {
            newObj = Instantiate(contentPrefab);
        }

        if (!newObj.activeSelf) {
            newObj.SetActive(true);
        }

        newObj.transform.SetParent(contentPanel.transform);
        newObj.transform.localScale = Vector3.one;
        // Example: items 200 wide on an empty panel land at x 0 and 210, leaving a width of 420;
        // the height is set to 0.
        newObj.GetComponent<RectTransform>().localPosition = Vector3.right * contentPanel.GetComponent<RectTransform>().sizeDelta.x;
        contentPanel.GetComponent<RectTransform>().sizeDelta = Vector3.right * (contentPanel.GetComponent<RectTransform>().sizeDelta.x + newObj.GetComponent<RectTransform>().sizeDelta.x + padding);

        return newObj;
    }

    public void ClearCache() {
        for (int i = contentPanel.transform.childCount - 1; i >= 0; i--) {
            GameObject content = contentPanel.transform.GetChild(i).gameObject;
            // A child that is the contentPrefab object itself survives and is only cleared; every
            // other child is destroyed.
            if (contentPrefab != content) {
                Destroy(content);
            } else {
                content.GetComponent<ScrollableContentInfo>().Clear();
            }
        }
        cachedContents.Clear();
    }

    public void ClearContents() {
        cachedContents.Clear();

        for (int i = contentPanel.transform.childCount - 1; i >= 0; i--) {
            GameObject content = contentPanel.transform.GetChild(i).gameObject;
            cachedContents.Add(content);
            content.GetComponent<ScrollableContentInfo>().Clear();
            content.SetActive(false);
        }

        // Needs a ScrollRect on this object; stopping it drops leftover scroll velocity before the
        // content size is zeroed.
        gameObject.GetComponent<ScrollRect>().StopMovement();
        contentPanel.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
    }

    public void ResetPosition() {
        contentPanel.transform.localPosition = Vector3.zero;
    }
}
