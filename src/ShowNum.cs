/*
 * Changes this renderer's material to mat[i], so i must be an index into mat.
 */
using UnityEngine;

public class ShowNum : MonoBehaviour
{
    public Material[] mat;

    public void setnum(int i)
    {
        this.renderer.material = mat[i];
    }
}
