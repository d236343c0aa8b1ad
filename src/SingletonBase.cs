using UnityEngine;

/// <summary>
/// フレームワークのマネージャー基底
/// instance is the T whose AwakeRun ran; before that, the one in the scene.
/// </summary>
public abstract class SingletonBase<T> : ExecInEditMode where T : SingletonBase<T>
{
	private static T gInstance;

	public static T instance
	{
		get
		{
			if(!gInstance)
			{
				gInstance = (T)FindObjectOfType(typeof(T));
			}
			return gInstance;
		}
	}

	protected override void AwakeRun()
	{
		gInstance = (T)this;
	}
}
