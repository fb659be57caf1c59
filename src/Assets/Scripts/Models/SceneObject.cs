/*
 * Value record tying a footer index, level name and scene name to a callback.
 */
using System;

internal struct SceneObject
{
	public int SceneFooterIndex;
	public string ApplicationLevelName;
	public string SceneName;
	public Action SceneRelatedFunction;
}
