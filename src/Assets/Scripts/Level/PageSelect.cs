/*
 * Shared state for page selectors: the current page and the page count.
 */
using UnityEngine;

public class PageSelect : MonoBehaviour {
    public int nowPage = 0;
    public int maxPage = 5;
}
