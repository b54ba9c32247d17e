/*
 * Chooses one of seven materials for this renderer from GameManager.env_choice when the object
 * starts.
 */
using UnityEngine;

[System.Serializable]
public class swapCubeMap : MonoBehaviour 
{
	public Material cube1 = null;
	public Material cube2 = null;
	public Material cube3 = null;
	public Material cube4 = null;
	public Material cube5 = null;
	public Material cube6 = null;
	public Material cube7 = null;
	
	public void Start()
	{
		swap();
	}
	
	public void swap()
	{
		int choice = GameManager.env_choice;
		// The values 1 to 7 map to cube1 through cube7; any other value matches no case and leaves
		// the current material. Calling swap again after env_choice changes applies the new
		// choice.
		switch(choice)
		{
		case 1:
		{
			this.renderer.material = cube1;
			break;
		}
		case 2:
		{
			this.renderer.material = cube2;
			break;
		}
		case 3:
		{
			this.renderer.material = cube3;
			break;
		}
		case 4:
		{
			this.renderer.material = cube4;
			break;
		}
		case 5:
		{
			this.renderer.material = cube5;
			break;
		}
		case 6:
		{
			this.renderer.material = cube6;
			break;
		}
		case 7:
		{
			this.renderer.material = cube7;
			break;
		}
		}
	}

	public void Main()
	{

	}

}
