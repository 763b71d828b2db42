/*
 * Holds Inspector references to a model's two hand ball transforms, its head root, and its body,
 * jersey and shoe renderers.
 */
using UnityEngine;

public class GameObjectHolder : MonoBehaviour
{
	public Transform RightHandBall;
	public Transform LeftHandBall;

	public SkinnedMeshRenderer bodyRenderer;
	public SkinnedMeshRenderer jerseyRenderer;
	public SkinnedMeshRenderer leftShoeRenderer;
	public SkinnedMeshRenderer rightShoeRenderer;

	public Transform headRoot;
}
