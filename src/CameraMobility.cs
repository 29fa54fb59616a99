/*
 * Drives the scene camera from mouse input on Windows and macOS and from touch on all other
 * platforms. Each Update runs four steps in order: clear the selection on a fresh press, pick a
 * floor cell under the pointer, pan, then zoom by changing the field of view. Panning is clamped
 * to a box around `camVisualCurrent`, which CamSwitchingPerspective sets. Zoom is clamped by
 * `camZoomRange`, and the zoom value also scales pan speed. On the mouse path, `camIsChoi` ties
 * the steps together: a press sets it, and a drag clears it, so releasing after a drag selects
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraMobility : MonoBehaviour {
    /// <summary>
    /// Static and assigned from this object's Camera in Start, so CamZoom and CameraZoomMV need
    /// Start to have run first; with several instances, the last one to start owns it.
    /// </summary>
    [System.NonSerialized]
	public static Camera cm;
	public CanvasUI cui;
    /// <summary>
    /// `visualTrans` and `visualRants` are parallel lists indexed by view id, holding a position
    /// and Euler angles. Start reads index 1, so each list needs at least two entries.
    /// </summary>
    public List<Vector3> visualTrans = new List<Vector3>();
    public List<Vector3> visualRants = new List<Vector3>();
    //摄像机当前视角 
    [System.NonSerialized]
    public int cmID = 1;
    /// <summary>
    /// Tracks the last value passed to CamZoom and scales pan speed; it starts at 54 without
    /// reading the camera's own field of view.
    /// </summary>
    private float camSize = 54;
    //摄像机移动限度
    public Vector2 maxMovingRange;
    /// <summary>
    /// Both limits are offsets from `camVisualCurrent`: x bounds world x and y bounds world z. For
    /// example, a min x of -10 with the view at x = 3 lets the camera go down to x = -7.
    /// </summary>
    public Vector2 minMovingRange;
    //摄像机缩放限度
    public Vector2 camZoomRange;
	/// <summary>
	/// `camIsMove` and `camIsZoom` gate panning and zooming; this class reads them but never
	/// changes them.
	/// </summary>
	private bool camIsMove = true;
	private bool camIsZoom = true;
    private bool camIsChoi = true;
    /// <summary>
    /// Called to create a selection after a floor is picked and to delete it when the selection is
    /// cleared.
    /// </summary>
    public EditingController ec;
    //当前摄像机位置
    private Vector3 camVisualCurrent;
    //摄像机缩放值
    private float camZoomValue;
    //摄像机缩放记录值
    private float camZoomRecordValue;
    //双指距离
    private float twoFingerDistance;
    //记录双指缩放值
    private float camZoomMVRecor;
  
    //摄像机在限定范围内移动
    public void CamMaximumRangeMotionLens(float x,float z)
    {
        // Horizontal input moves along world x, vertical along z, each
        // scaled by 1% of camSize, so at FOV 54 a unit of input pans 0.54.
        float moveX = x*0.01f* camSize; //输入
        float moveZ = z*0.01f* camSize;
        // Input is subtracted, so dragging the mouse toward +x moves the camera toward -x.
        Vector3 camMove = transform.position + new Vector3(-moveX, 0, -moveZ);
        if (camMove.x< minMovingRange.x + camVisualCurrent.x)
            camMove = new Vector3(minMovingRange.x + camVisualCurrent.x, camMove.y, camMove.z);
        if (camMove.x> maxMovingRange.x + camVisualCurrent.x)
            camMove = new Vector3(maxMovingRange.x + camVisualCurrent.x, camMove.y, camMove.z);
        if (camMove.z< minMovingRange.y + camVisualCurrent.z)
            camMove = new Vector3(camMove.x, camMove.y, minMovingRange.y + camVisualCurrent.z);
        if (camMove.z > maxMovingRange.y + camVisualCurrent.z)
            camMove = new Vector3(camMove.x, camMove.y, maxMovingRange.y+camVisualCurrent.z);
        // Height is pinned to the viewpoint's y, so panning never changes the camera's elevation.
        if(camMove.y!=camVisualCurrent .y)
            camMove = new Vector3(camMove.x, camVisualCurrent.y, camMove.z);
        transform.position = camMove;
    }
    //PC移动
    public void CameraMobilityPC()
    {
        if (camIsMove)
            if (Application.platform == RuntimePlatform.WindowsEditor
                || Application.platform == RuntimePlatform.WindowsPlayer ||
                Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
            {
                // Panning runs while the left button is held over non-UI space; any nonzero mouse
                // delta clears `camIsChoi` for this press.
                if (Input.GetMouseButton(0))
                {
                    bool isTouchGraphic;
                    if (Application.platform == RuntimePlatform.WindowsEditor
                    || Application.platform == RuntimePlatform.WindowsPlayer ||
                    Application.platform == RuntimePlatform.OSXPlayer ||
                    Application.platform == RuntimePlatform.OSXEditor)
                        isTouchGraphic = !EventSystem.current.IsPointerOverGameObject();
                    else
                        isTouchGraphic = !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
                    if (isTouchGraphic)
                        if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
                        {
                            camIsChoi = false;
                            CamMaximumRangeMotionLens(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
                        }
                }
            }
    }
    //手机移动
    public void CameraMobilityMV()
    {
        if (camIsMove)
        {
            // Only a single moving finger pans; two or more fingers are left to the pinch zoom.
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    bool isTouchGraphic;
                    //如果没在UI上
                    if (Application.platform == RuntimePlatform.WindowsEditor
                    || Application.platform == RuntimePlatform.WindowsPlayer ||
                    Application.platform == RuntimePlatform.OSXPlayer || 
                    Application.platform == RuntimePlatform.OSXEditor)
                        isTouchGraphic = !EventSystem.current.IsPointerOverGameObject();
                    else
                        isTouchGraphic = !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
                    if (isTouchGraphic)
                        if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
                            CamMaximumRangeMotionLens(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
                }
            }
        }
    }
    //切换视角
    public void CamSwitchingPerspective(int id=1)
    {
        // `id` indexes both view lists, and an id outside them throws. The chosen position also
        // becomes the centre for pan clamping.
        camVisualCurrent = visualTrans[id];
        transform.position = visualTrans[id];
        transform.rotation = Quaternion.Euler(visualRants[id]);
    }

    //相机拉近
    public void CamZoom(float size)
    {
        // `x` is the lower bound and `y` the upper. With a range of (30, 60), 70 becomes 60 and 20
        // becomes 30. The clamped value is stored in `camSize` as well, so pan speed follows the
        // zoom.
        if (size>camZoomRange.y)
            size = camZoomRange.y;
        if (size < camZoomRange.x)
            size = camZoomRange.x;
        camSize = size;
        cm.fieldOfView = size;
    }
    //PC相机拉近
    public void CameraZoomPC()
    {
        if (camIsZoom)
        {
            // A negative scroll adds 2 degrees of field of view, widening the view; a positive
            // scroll narrows it by 2. CamZoom clamps both.
            if (Input.GetAxis("Mouse ScrollWheel") < 0)
            {
                CamZoom(camSize + 2);

            }
            if (Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                CamZoom(camSize - 2);
            }
        }
    }
    //手机相机拉近
    public void CameraZoomMV()
    {
        if (camIsZoom)
        {
            if (Input.touchCount >= 2)
            {
                twoFingerDistance = Vector3.Distance(
                   Input.GetTouch(0).position,
                    Input.GetTouch(1).position);
                // The zoom restarts from the camera's current field of view each frame, so it
                // builds on the last clamped value.
                camZoomMVRecor = cm.fieldOfView;
                // The first frame of a pinch only records the spread, so the ratio is 1 and the
                // field of view does not change.
                if (camZoomRecordValue == 0)
                    camZoomRecordValue = twoFingerDistance;
                //放大
                if (twoFingerDistance > camZoomRecordValue)
                {
                    // The spread is compared with last frame's. For example, at field of view 50,
                    // a spread growing from 200 to 220 gives a ratio of 1.1 and a new value of 45.
                    // A spread shrinking from 200 to 180 gives 0.9 and 55.
                    float distanceRatio = twoFingerDistance / camZoomRecordValue;
                   camZoomMVRecor -= camZoomMVRecor * (distanceRatio - 1);
                }
                //缩小
                else
                {
                    float distanceRatio = twoFingerDistance / camZoomRecordValue;
                    camZoomMVRecor += camZoomMVRecor * (1 - distanceRatio);
                }
                camZoomRecordValue = twoFingerDistance;
                CamZoom(camZoomMVRecor);
            }
            // Resetting when either finger of the pinch lifts stops the next pinch from comparing
            // against a stale spread.
            if (Input.touchCount > 0)      //用来还原双指距离记录值  
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Ended)  //Ended 标识位指在手指已经离开触屏   
                {
                    camZoomRecordValue = 0;
                }
            }
        }
    }
    // Use this for initialization
    void Start () {
        // Start makes view 1 the pan-clamp centre but does not move the camera there.
        cm = GetComponent<Camera>();
        camVisualCurrent = visualTrans[1];
    }
	
	// Update is called once per frame
	void Update () {
		if(Application .platform ==RuntimePlatform .WindowsPlayer || Application .platform ==RuntimePlatform .WindowsEditor
            || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            ClearInformationPC();
            ClickGroundSelectionPC();
            CameraMobilityPC();
            //相机拉近拉远
            CameraZoomPC();
        }
        else
        {
            // On touch, clearing and selecting both react to the same Began touch. Clearing must
            // run first, or it would remove a Body floor that was just selected.
            ClearInformationMV();
            ClickGroundSelectionMV();
            CameraMobilityMV();
            //相机拉近拉远
            CameraZoomMV();
        }
	}
    //清空信息PC
    public void ClearInformationPC()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A press over non-UI space re-arms selection and shows the basic buttons. Only a
            // currently selected Body floor is reset with `StateChange(0)` and has its selection
            // deleted.
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                camIsChoi = true;
                //显示基础按钮
                cui.DisplayButton(1);
                //改变状态
                if (EditingController.groundCurrent != null && EditingController.groundCurrent.elementCategory == Floor.FloorCategory.Body)
                {
                    EditingController.groundCurrent.StateChange(0);
                    ec.DeleteGroundSelection();
                }
            }
        }
    }
    //清空信息MV
    public void ClearInformationMV()
    {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    cui.DisplayButton(1);
                    camIsChoi = true;
                    if (EditingController.groundCurrent != null && EditingController.groundCurrent.elementCategory == Floor.FloorCategory.Body)
                    {
                        EditingController.groundCurrent.StateChange(0);
                        ec.DeleteGroundSelection();
                    }
                }
            }
        }
    }
    //选择地块PC
    public void ClickGroundSelectionPC()
    {
        // Selection happens on release, so a press that turned into a drag selects nothing.
        if (camIsChoi && Input.GetMouseButtonUp(0))//选中地块
        {
	if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
            RaycastHit hit;

            // The ray reaches 100 units, and mask 512 (1 << 9) hits layer 9 only. The hit also
            // needs the "Grid" tag and a Floor component. Turning floors are skipped; Stone floors
            // get button set 3 and all others set 2.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100, 512))
            {
                if (hit.collider.gameObject.tag == "Grid")
                {
                    Floor floor = hit.collider.GetComponent<Floor>();
                    if(floor!=null)
                        if (floor.elementCategory != Floor.FloorCategory.Turning)
                            {
                                AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
                                EditingController.groundCurrent = floor;
                                ec.CreatingGroundSelection();
                                if (floor.elementCategory == Floor.FloorCategory.Stone)
                                    cui.DisplayButton(3);
                                else
                                    cui.DisplayButton(2);
                            }
                }
            }
        }
    }
    //选择地块MV
    public void ClickGroundSelectionMV()
    {
        if (camIsChoi && Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // On touch, selection fires on the touch's Began, with no drag check to cancel it.
                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))//选中地块
                {
                    RaycastHit hit;
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100, 512))
                    {
                        if (hit.collider.gameObject.tag == "Grid")
                        {
                            Floor floor = hit.collider.GetComponent<Floor>();
                            if (floor != null)
                                if (floor.elementCategory != Floor.FloorCategory.Turning)
                                {
                                    AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
                                    EditingController.groundCurrent = floor;
                                    ec.CreatingGroundSelection();
                                    if (floor.elementCategory == Floor.FloorCategory.Stone)
                                        cui.DisplayButton(3);
                                    else
                                        cui.DisplayButton(2);
                                }
                        }
                    }
                }
            }
        }
    }
}
