/*
 * Base component that Unity runs both in play mode and in the editor, because of
 * ExecuteInEditMode. Each lifecycle message checks Application.isPlaying and forwards to either a
 * Run or an Edit virtual hook. Subclasses override only the hooks they need, and every default
 * hook does nothing, so a message with no override is ignored.
 */
using UnityEngine;

[ExecuteInEditMode]
public abstract class ExecInEditMode:MonoBehaviour
{
	void Awake()
	{
		if(Application.isPlaying)	AwakeRun();
		else						AwakeEdit();
	}

	void Start()
	{
		if(Application.isPlaying)	StartRun();
		else						StartEdit();
	}

	void Update()
	{
		if(Application.isPlaying)	UpdateRun();
		else						UpdateEdit();
	}

	void LateUpdate()
	{
		if(Application.isPlaying)	LateUpdateRun();
		else						LateUpdateEdit();
	}

	void OnGUI()
	{
		if(Application.isPlaying)	OnGUIRun();
		else						OnGUIEdit();
	}

	void OnDestroy()
	{
		if(Application.isPlaying)	OnDestroyRun();
		else						OnDestroyEdit();
	}

	void OnApplicationQuit()
	{
		if(Application.isPlaying)	OnApplicationQuitRun();
		else						OnApplicationQuitEdit();
	}

	/// <summary>
	/// The pause flag from Unity is passed unchanged to whichever hook is chosen.
	/// </summary>
	void OnApplicationPause(bool aStat)
	{
		if(Application.isPlaying)	OnApplicationPauseRun(aStat);
		else						OnApplicationPauseEdit(aStat);
	}

	/// <summary>
	/// Edit hooks run only while the editor is not in play mode.
	/// </summary>
	protected virtual void AwakeEdit(){}
	protected virtual void AwakeRun(){}

	protected virtual void StartEdit(){}
	protected virtual void StartRun(){}

	protected virtual void UpdateEdit(){}
	protected virtual void UpdateRun(){}

	protected virtual void LateUpdateEdit(){}
	protected virtual void LateUpdateRun(){}

	protected virtual void OnGUIEdit(){}
	protected virtual void OnGUIRun(){}

	protected virtual void OnDestroyEdit(){}
	protected virtual void OnDestroyRun(){}

	protected virtual void OnApplicationQuitEdit(){}
	protected virtual void OnApplicationQuitRun(){}

	protected virtual void OnApplicationPauseEdit(bool aStat){}
	protected virtual void OnApplicationPauseRun(bool aStat){}
}
