/*
 * At Start, sets this renderer's _Cube texture. On the _Title scene it uses the cubeMapList entry
 * for the chosen environment; elsewhere it uses the GameManager timer's cube map.
 */
using System;
using UnityEngine;

[Serializable]
public class swapCubeMap : MonoBehaviour
{
    public virtual void Start() => swap();

    public virtual void swap()
    {
        if (Application.loadedLevelName == "_Title")
        {
            // Without a cubeMapList object, the title scene leaves the texture as it is.
            if (GameObject.Find("cubeMapList"))
            {
                cubeMapList tempCList = (cubeMapList)GameObject.Find("cubeMapList").GetComponent("cubeMapList");
                renderer.material.SetTexture("_Cube", tempCList.cubeMaps[GameManager.env_choice]);
            }
        }
        else renderer.material.SetTexture("_Cube", GameManager.gTimer.myCubeMap);
    }
}
