/*
 * Recursively deletes a named folder and all its contents, under a path built from
 * persistentDataPath.
 */
using UnityEngine;
using System.IO;

public class DeleteFilesClass : MonoBehaviour {

	private void DeleteDirectory(string dirName){
		Directory.Delete("/private" +  Application.persistentDataPath + "/" + dirName, true);
	}
}
