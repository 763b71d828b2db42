/*
 * Swaps the player model's body material and, by index into bodyFigures, the body and jersey
 * meshes together so they stay matched.
 */
using UnityEngine;

public class BodyTypeModifier : MonoBehaviour {

    [System.Serializable]
    public class BodyFigure
    {
        public Mesh bodyMesh;
        public Mesh jerseyMesh;
    }

    public BodyFigure[] bodyFigures;
	public SkinnedMeshRenderer bodyRenderer;
	public SkinnedMeshRenderer jerseyRenderer;
	
	void Start ()
    {
	}

	public void ChangeBodyType(Material mat)
	{
		bodyRenderer.material = mat;
	}

	public void ChangeBodyFigure(Material mat, int index)
	{
		ChangeBodyType (mat, index);
	}

	public void ChangeBodyType(Material mat, int index)
	{
        // A null material keeps the current one, so a caller can change only the figure. An index
        // at or past the array's length leaves both meshes unchanged.
        if (mat != null)
        {
            bodyRenderer.material = mat;
        }

        if (bodyFigures != null && index < bodyFigures.Length)
        {
            bodyRenderer.sharedMesh = bodyFigures[index].bodyMesh;
            jerseyRenderer.sharedMesh = bodyFigures[index].jerseyMesh;
        }
	}
	
	void Update ()
    {
	}
}
