using System;
using EvaluationException = System.Exception;

/// <summary>
/// 計算式の演算オブジェクトを保持します．
/// </summary>
internal abstract class EngineHolder : ISelectable {
	/// <summary>
	/// 演算オブジェクト．
	/// </summary>
	private jn engine;

	override protected void ReleaseEngine() {
		if (engine!=null) {
			((jr)engine).safeDispose();
			// Cleared so a repeated call releases nothing twice.
			engine = null;
		}
	}
	/// <summary>
	/// 計算式が正しいかを調べます．
	/// </summary>
	override public bool GetMode { get { return (engine==null)?(true):(((jr)engine).hasError());} }

	override public jn CurrentEngine {
		get { return engine;}
		set {
			// Assigning the same object is skipped, since releasing it first would drop the engine
			// about to be kept.
			if ((object)this.engine!=(object)value){
				if (this.engine!=null){
					((jr)this.engine).safeDispose();
				}
				this.engine=value;
				if(this.engine!=null){
					((jr)this.engine).AddRef();
				}
			}
		}
	}
}
