/*
 * Shows the device identifier, the client version and, once master asset data is loaded, its data
 * version, with a backing box sized to the rendered text.
 */
using UnityEngine;

using System.Text;

using pot;

public class developInfo : MonoBehaviour
{
	[SerializeField]
	private TextMesh textMesh;

	[SerializeField]
	private Transform box;

	int counter = 0;

	void updateInfo(){
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("deviceIdentifier:[{0}]\nver:[{1}]",Env.deviceUniqueIdentifier,Env.clientVersionString);
		if(MstData.LibraryAsset != null){
			sb.AppendFormat("\ndat.{0}",MstData.LibraryAsset.VersionString);
		}
		textMesh.text = sb.ToString();

		Bounds bnd = textMesh.GetComponent<MeshRenderer>().bounds;
		box.localScale = new Vector3(bnd.size.x,bnd.size.y,1.0f);
	}


	// Update is called once per frame
	void Update () {
		// Refreshes on the first frame and then every 300 frames, since counter starts at 0.
		if(counter%300 == 0){
			updateInfo();
		}

		counter++;
	}
}
