/*
 * Holds a reference-counted FilterableTreeNode: assigning a different node releases the old one
 * and adds a reference to the new one, and ReleaseResources gives the held reference back.
 */
using System;
using EvaluationException = System.Exception;

/// <summary>
/// 所属する画層への参照を保持します．
/// </summary>
internal abstract class EngineHolder : ISelectable {
	/// <summary>
	/// 所属する画層．
	/// </summary>
	private FilterableTreeNode engine;

	override protected void ReleaseResources() {
		if (engine!=null) {
			engine.Release();
			// Clearing the field keeps a later call or assignment from releasing the node twice.
			engine = null;
		}
	}
	/// <summary>
	/// 画層が無いか表示中かを調べます．
	/// </summary>
	override public bool GetMode { get { return (engine==null)?(true):(engine.IsBusy());} }

	override public FilterableTreeNode CurrentEngine {
		get { return engine;}
		set {
			// Comparing by reference skips reassignment of the same node, which would otherwise
			// release it before adding it back.
			if ((object)this.engine!=(object)value){
				if (this.engine!=null){
					this.engine.Release();
				}
				this.engine=value;
				if(this.engine!=null){
					this.engine.AddRef();
				}
			}
		}
	}
}
