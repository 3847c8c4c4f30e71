/*
 * Drags a paged UI strip along x or y and settles it on whole pages. The anchored position at
 * Awake is the page-0 origin, and page n sits n pageDistance units toward negative. OnDrag moves
 * the strip and derives nowPage from how far it has moved. OnEndDrag turns a fast flick into a
 * one-page step when the drag did not change pages, and Update eases the strip to the chosen page
 * whenever no drag is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectType1 : PageSelect , IPointerDownHandler, IPointerUpHandler,IDragHandler,IEndDragHandler  {
	public bool draging;
	public RectTransform rectTransfrom;
	public float moveScale = 3;
	public float moveSpeed = 5;
	public bool moveX=true;
	public bool moveY=false;
	public float pageDistance = 1280;
	Vector2 oldPosition;
	Vector2 oldAnchoredPosition;
    public float showRectWidth = 620;

	

	int oldPage = 0;


    public float screenWidthScale = 1;


    public bool fixLimit = false;

    void Awake()
    {
        oldAnchoredPosition = rectTransfrom.anchoredPosition;
    }
    void Start()
    {
        // Converts screen-pixel drag deltas to a 1280-wide reference; on a 640-pixel screen the
        // factor is 2.
        screenWidthScale = 1280f /Screen.width ;
    }
    Vector2 lastDragDelta = Vector2.zero;
    public void OnPointerUp (PointerEventData eventData )
    {

    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // The page at touch time lets OnEndDrag tell whether the drag already moved to another
        // page.
        oldPage = nowPage;

    }

    public float movePageByDragSpeed = 50;

    public void OnEndDrag(PointerEventData eventData)
    {
        draging = false;


         // A drag that crossed a page midpoint keeps that page and ignores flick speed.
         if(nowPage!=oldPage)
         {
             return;
         }
        if (moveX)
        {
            // lastDragDelta is the pointer motion of the last drag event. Above
            // movePageByDragSpeed to the right goes back one page, and to the left goes forward
            // one.
            if (lastDragDelta.x > movePageByDragSpeed)
            {
                nowPage -= 1;

            }
            if (lastDragDelta.x < -movePageByDragSpeed)
            {
                nowPage += 1;

            }
        }
		if (moveY) {
            Debug.Log("lastDragDelta.y : " + lastDragDelta.y + " Speed :" + movePageByDragSpeed);
            if (lastDragDelta.y > movePageByDragSpeed)
            {
                        nowPage -=1;
            }
            if (lastDragDelta.y< -movePageByDragSpeed)
            {
                        nowPage +=1;
            }
		}


        if (nowPage < 0)
        {
            nowPage = 0;
        }
        
        if(nowPage> maxPage-1)
        {
            nowPage = maxPage-1;
        }
    }


    
	public void OnDrag(PointerEventData eventData)
	{
		Vector2 delta = rectTransfrom.anchoredPosition-oldAnchoredPosition;
		if (moveX) {
			// An offset of -1900 with pageDistance 1280 gives -RoundToInt(-1.48) = 1, so the page
			// switches once the strip passes half a page.
			nowPage = -Mathf.RoundToInt( delta.x/pageDistance );
		}
		if (moveY) {
			nowPage = -Mathf.RoundToInt(delta.y/pageDistance );

		}

        if (nowPage < 0)
        {
            nowPage = 0;
        }
        if (nowPage > maxPage - 1)
        {
            nowPage = maxPage - 1;
        }


        // Motion on disabled axes is zeroed, so the strip moves only along its paging axis.
        delta = eventData.delta * moveScale * screenWidthScale;
        if (!moveX)
        {
            delta.x = 0;
        }
        if(!moveY )
        {
            delta.y = 0;
        }
        rectTransfrom.anchoredPosition += delta;


        if (fixLimit)
        {
            if (moveX)
            {
                // Keeps the offset between 0 and -(maxPage-1)*pageDistance; with 5 pages of 1280,
                // that is between 0 and -5120.
                if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x < -((maxPage - 1) * pageDistance))
                {
                    delta = rectTransfrom.anchoredPosition;
                    delta.x= (-((maxPage - 1) * pageDistance) + oldAnchoredPosition.x);
                    rectTransfrom.anchoredPosition = delta;

                }
                if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x > 0)
                {
                    delta = rectTransfrom.anchoredPosition;
                    delta.x = (0 + oldAnchoredPosition.x);
                    rectTransfrom.anchoredPosition = delta;
                }

            }
            if (moveY)
            {
                if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y < -((maxPage - 1) * pageDistance))
                {
                    delta = rectTransfrom.anchoredPosition;
                    delta.y= (-((maxPage - 1) * pageDistance) + oldAnchoredPosition.y);
                    rectTransfrom.anchoredPosition = delta;

                }
                if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y > 0)
                {
                    delta = rectTransfrom.anchoredPosition;
                    delta.y = (0 + oldAnchoredPosition.y);
                    rectTransfrom.anchoredPosition = delta;

                }

            }
        }

        draging = eventData.dragging;
        // Stored on each drag event for OnEndDrag's flick check.
        lastDragDelta = eventData.delta;
	}
	
	// Update is called once per frame
	void Update () {

        if (!draging)
        {
            if (moveX)
            {
                // Each frame the Lerp covers the moveSpeed*deltaTime fraction of the remaining
                // distance, so the motion slows as the strip nears the page.
                rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition, new Vector2(-nowPage * pageDistance + oldAnchoredPosition.x, oldAnchoredPosition.y), moveSpeed * Time.deltaTime);

            }
            if (moveY)
            {
                rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition, new Vector2(oldAnchoredPosition.x, -nowPage * pageDistance + oldAnchoredPosition.y), moveSpeed * Time.deltaTime);
            }
        }else
		{

        }
    }

    public void SetToTargetPage(int targetPage)
    {
        
        // Out-of-range targets are clamped; a Lerp factor of 1 places the strip on the page at
        // once instead of easing.
        targetPage = Mathf.Clamp(targetPage, 0, maxPage - 1);

        nowPage = targetPage;
        if (moveX)
        {
            rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition, new Vector2(-nowPage * pageDistance + oldAnchoredPosition.x, oldAnchoredPosition.y), 1);

        }
        if (moveY)
        {
            rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition, new Vector2(oldAnchoredPosition.x, -nowPage * pageDistance + oldAnchoredPosition.y), 1);
        }
    }
}
