/*
 * Editor helper on one buoy section that joins it to the section before it among the siblings
 * under a BuoyMaker. CheckMakersAndGroup finds the parent maker, the previous sibling's painter
 * and this object's BuoyGroupControl. GetSnapPoints then picks which start or end cube of each
 * section should meet and caches them in preTargetTransform and currentTargetTransform.
 * SnapPosition and SnapRotation use those cached cubes to move and turn this object, and the
 * remaining context-menu commands hand this painter to the parent BuoyMaker, which edits its
 * section list.
 */
using UnityEngine;

public class BuoyGroupPainter : MonoBehaviour {

	//地图生成所需参数：

	//指向地图生成器
	public BuoyMaker parentMaker;
	//前一个浮标条目
	public BuoyGroupPainter preBuoyGroupPainter;
	//浮标组件制定扩展器（自身）
	public BuoyGroupControl currentBuoyGroup;
	//旋转面向前一个浮标的旋转参照物
	public Transform preTargetTransform;
	//被绘制的浮标扩展器并找到面向前一个浮标的旋转参照物
	public Transform currentTargetTransform;
	//前一个参照物的角度参考值
	public Vector3 preTargetRotation;
	//当前绘制浮标参照物的角度参考值
	public Vector3 currentTargetRotation;
	//浮标组件指令下的，快照下的旋转点的角度参考值
	public float rotationStepUnit = 90;
	/// <summary>
	/// Starts at 1; GetSnapPoints copies the previous painter's value and negates it when start
	/// meets start or end meets end, so SnapRotation can tell from the two signs whether a half
	/// turn is needed.
	/// </summary>
	public int snapRotationDirection = 1;

	/// <summary>
	/// 新的浮标显示
	/// </summary>
	public BuoySectionType targetNewType = BuoySectionType.Straight30;
	public int targetNewDirection = 1;

	void Start () {
		
	}
	
	void Update () {
		
	}

	//向外输出的属性：地图组件扩展器Buoygroup
	public BuoyGroupControl BuoyGroup{
		// Resolves the links on first access, so reading it from the previous painter also fills
		// that painter's own links.
		get{
			if(currentBuoyGroup == null)
				CheckMakersAndGroup();
			return currentBuoyGroup;
		}
	}
	
	[ContextMenu("GetSnapPoints")]
	/// <summary>
	/// 获得快照点和旋转方向的参照
	/// </summary>
	public void GetSnapPoints(){
		// When no previous painter or group is found, nothing changes and earlier cached cubes
		// stay in place.
		if(CheckMakersAndGroup()){
			snapRotationDirection = preBuoyGroupPainter.snapRotationDirection;
			float preTargetDistance = 0;
			float startDistance = Vector3.Distance (currentBuoyGroup.startCubeTransform.position, preBuoyGroupPainter.BuoyGroup.startCubeTransform.position);
			float endDistance = Vector3.Distance (currentBuoyGroup.startCubeTransform.position, preBuoyGroupPainter.BuoyGroup.endCubeTransform.position);
			// Takes whichever end of the previous group lies closer to this group's start cube; on
			// a tie the end cube is used.
			if(startDistance < endDistance)
			{
				preTargetTransform = preBuoyGroupPainter.BuoyGroup.startCubeTransform;
				preTargetDistance = startDistance;
			}else
			{
				preTargetTransform = preBuoyGroupPainter.BuoyGroup.endCubeTransform;
				preTargetDistance = endDistance;
			}

			startDistance = Vector3.Distance (currentBuoyGroup.startCubeTransform.position, preTargetTransform.position);
			endDistance = Vector3.Distance (currentBuoyGroup.endCubeTransform.position, preTargetTransform.position);
			// startDistance is recomputed between the same two points, so it equals
			// preTargetDistance and the test selects the start cube whenever startDistance <=
			// endDistance; e.g. distances 2 and 8 select the start cube.
			if((preTargetDistance <= startDistance && preTargetDistance <= endDistance) || startDistance <= endDistance){
				currentTargetTransform = currentBuoyGroup.startCubeTransform;
				if(preTargetTransform == preBuoyGroupPainter.BuoyGroup.startCubeTransform){
					// Start joined to start flips the sign; joining to the previous end cube keeps
					// it.
					snapRotationDirection *= -1;
				}
			}
			else{
				currentTargetTransform = currentBuoyGroup.endCubeTransform;
				if(preTargetTransform == preBuoyGroupPainter.BuoyGroup.endCubeTransform){
					snapRotationDirection *= -1;
				}
			}


		}
	}

	[ContextMenu("CheckMakersAndGroup")]
	/// <summary>
	///检查是否已经获取浮标管理组件组和已用的浮标地图生成器
	/// </summary>
	/// <returns>true for 已经获得</returns>
	public bool CheckMakersAndGroup(){
		return CheckMakersAndGroup(false);
	}

	/// <summary>
	/// 检查是否已经获取浮标管理组件组和已用的浮标地图生成器
	///强制刷新目标
	/// </summary>
	/// <returns>true for 已经获得</returns>
	public bool CheckMakersAndGroup(bool refreshForce){
		if(parentMaker == null || refreshForce){
			parentMaker = transform.parent.gameObject.GetComponent<BuoyMaker>();
		}
		if(preBuoyGroupPainter == null || refreshForce){
			// The previous section is the sibling just above; the first child (index 0) gets none,
			// so the method returns false for it.
			int index = transform.GetSiblingIndex();
			if(index >=1){


				preBuoyGroupPainter = parentMaker.transform.GetChild(index -1 ).gameObject.GetComponent<BuoyGroupPainter>();

			}
		}
		if(currentBuoyGroup == null || refreshForce){
			currentBuoyGroup = gameObject.GetComponent<BuoyGroupControl>();
		}
		if(preBuoyGroupPainter == null || currentBuoyGroup == null){
			return false;
		}
		return true;
	}

	[ContextMenu("SnapToPreBuoy")]
	/// <summary>
	/// 衔接到前一个浮标
	/// </summary>
	public void SnapToPreBuoy(){
		SnapPosition();
		SnapRotation();
	}



	[ContextMenu("SnapToPreBuoyWithoutForceCheckPoint")]
	public void SnapToPreBuoyWithoutForceCheckPoint(){
		// Both calls pass false, so cached cubes are reused and GetSnapPoints runs only if one is
		// missing.
		SnapRotation(false);
		SnapPosition(false);
	}



	[ContextMenu("SnapToPreBuoyDoubleTimes")]

	/// <summary>
	/// 衔接到前一个浮标
	/// </summary>
	public void SnapToPreBuoyDoubleTimes(){
		// Rotation turns the object about its own pivot, which can carry the snap cube away from
		// the previous one; the second pass moves it back.
		SnapToPreBuoy();
		SnapToPreBuoy();
	}

	[ContextMenu("SnapPosition")]
	/// <summary>
	/// 位移一次
	/// </summary>
	public void SnapPosition(){
		SnapPosition(true);
	}
	public void SnapPosition(bool checkPoint){
		if(CheckSnapPoints(checkPoint)){
			// Shifts the whole object by the gap between the cubes, e.g. previous cube at (10,0,4)
			// and own cube at (7,0,4) give a move of (3,0,0).
			transform.position += preTargetTransform.position - currentTargetTransform.position;
		}
	}
	[ContextMenu("CheckSnapPoints")]
	/// <summary>
	/// 检查前一个JBNBuoy对象和当前JBNBuoy对象
	/// </summary>
	public bool CheckSnapPoints(){
		return CheckSnapPoints(true);
	}
	/// <summary>
	/// 检查前一个JBNBuoy对象和当前JBNBuoy对象
	/// </summary>
	public bool CheckSnapPoints(bool refreshForce){
		if(preTargetTransform == null || currentTargetTransform == null || refreshForce){
			GetSnapPoints();
		}
		if(preTargetTransform == null || currentTargetTransform == null){
			return false;
		}
		return true;
	}

	[ContextMenu("SnapRotation")]
	/// <summary>
	/// 旋转到正确方向
	/// </summary>
	public void SnapRotation(){
		SnapRotation(false);
	}
	public void SnapRotation(bool checkPoint){
		if(CheckSnapPoints(checkPoint)){
			preTargetRotation = preTargetTransform.rotation.eulerAngles;
			currentTargetRotation = currentTargetTransform.rotation.eulerAngles;
			// Rotates by the Euler-angle difference between the cubes; when the two signs differ,
			// 180° about Y is added.
			if(snapRotationDirection == preBuoyGroupPainter.snapRotationDirection){
				transform.Rotate(preTargetRotation - currentTargetRotation);
			}else{
				transform.Rotate(preTargetRotation - currentTargetRotation + (Vector3.up * 180));
			}
		}
	}

	[ContextMenu("UpdateNewTypeWithoutFresh")]
	/// <summary>
	/// 更新物件到目标类型
	/// </summary>
	public void UpdateNewType(){
		// These commands use parentMaker directly, so it must already be set, e.g. by
		// CheckMakersAndGroup; the maker looks up this painter's section index itself.
		parentMaker.UpdateNewType(this);
	}
	
	[ContextMenu("InverserDirectionWithoutFresh")]
	/// <summary>
	/// 反转物件朝向
	/// </summary>
	public void UpdateNewDirection(){
		parentMaker.UpdateNewDirection (this);
	}
	
	[ContextMenu("UpdateTypeAndInverserDirectionWithoutFresh")]
	/// <summary>
	/// 更新物件到目标类型并反转物件朝向
	/// </summary>
	public void UpdateDirectionAndType(){
		parentMaker.UpdateDirectionAndType (this);
	}

	[ContextMenu("RemoveSectionWithoutFresh")]
	/// <summary>
	/// 删除物件
	/// </summary>
	public void RemoveSection(){
		parentMaker.RemoveSection (this);
	}

	[ContextMenu("DuplicateWithoutFresh")]
	/// <summary>
	/// 复制物件
	/// </summary>
	public void Duplicate(){
		parentMaker.Duplicate (this);
	}

	[ContextMenu("InsertWithoutFresh")]
	/// <summary>
	/// 插入物件
	/// </summary>
	public void Insert(){
		// With isInsert set, the copy gets targetNewType while the existing section keeps its
		// type.
		parentMaker.Duplicate (this, true);
	}

	[ContextMenu("MoveForwardWithoutFresh")]
	/// <summary>
	/// 上移物件
	/// </summary>
	public void MoveForward(){
		parentMaker.MoveForward (this);
	}

	[ContextMenu("MoveBackwardWithoutFresh")]
	/// <summary>
	/// 下移物件
	/// </summary>
	public void MoveBackward(){
		parentMaker.MoveBackward (this);
	}

	[ContextMenu("RandomNewTargetTypeWithoutFresh")]
	/// <summary>
	/// 过一个目标类型
	/// </summary>
	public void RandomNewTargetType(){
		parentMaker.RandomNewTargetType (this);
	}


}
