using UnityEngine;

/// <summary>
/// The start cell has no extra object and keeps its current look on reset.
/// </summary>
public class StartCell : NormalCell {

	public override void ResetFeature(bool isInEditor){
	}

	/// <summary>
	/// Returns without changing the material, so a reset leaves the start cell looking as it
	/// already does.
	/// </summary>
	public override void ResetMaterial(){		//при перезагрузке уровня не меняет внешний вид клетки
		return;
	}
}
