/*
 * Package selection screen laid out in pages of 2 by 2 buttons. Each enable, Next or Prev rebuilds
 * the page. The old package buttons are destroyed, prev and next are enabled by page position, up
 * to four new buttons are cloned and indexed, and OnButtonChanged is sent. A pressed button sets
 * the current package and brings in the Levels panel.
 */
using UnityEngine;

public class PackagesController : MonoBehaviour 
{
	private const int cols=2;
    private const int rows=2;
    private const int cells=cols*rows;
    public UIButton nextButton;
    public UIButton prevButton;
    public UIButton packageButtonSource;
    private int page;
	// Use this for initialization
	protected void Start () 
	{
		useGUILayout=false;
	}
	
	// Update is called once per frame
	protected void Update () 
	{
	
	}
	
	protected void OnEnable()
	{
		//WARNING: invoke in Invoke!!
		Invoke("updatePackagesButtons",0.1f);
	}
	
	protected void OnDisable()
	{
	}
	
	int pagesCount
	{
		get
		{
			// Ceiling division: 5 packages over 4 cells gives 2 pages. 0 packages gives 0 pages,
			// which leaves next disabled because page 0 is not below -1.
			return Mathf.CeilToInt(1.0f*ProductInfo.Instance.packages.Length/cells);
		}
	}
	
	private void updatePackagesButtons() 
	{
		foreach(var button in GetComponentsInChildren<PackageButton>())
		{
			Destroy(button.gameObject);
		}
			
		prevButton.controlIsEnabled=page>0;
		nextButton.controlIsEnabled=page<pagesCount-1;
		
		Vector2 buttonSize=new Vector2(100,60);
		int i;
		// Stops after four cells or at the last package; on page 1 with 5 packages, only i=0
		// passes, giving package index 4.
		for(i=0;page*cells+i<ProductInfo.Instance.packages.Length && i<cells;i++)
		{
			int col=i%cols;
			int row=i/cols;
			
			UIButton newButton = (UIButton)Instantiate(packageButtonSource);
            newButton.transform.parent = transform;

            // Cells are 100 by 60 and centred on the parent: col 0 row 0 sits at (-50, 30), and
            // col 1 row 1 at (50, -30).
            newButton.transform.localPosition = new Vector3(buttonSize.x*-1.0f/2+col*buttonSize.x, buttonSize.y*1.0f/2-row*buttonSize.y, 0);
			PackageButton packageButton=newButton.GetComponent<PackageButton>();
			// Setting the index also runs the button's lock check for that package.
			packageButton.packageIndex=page*cells+i;
            newButton.Text = "Pack "+(packageButton.packageIndex+1).ToString();
			
		}
		// Components on this same object that handle OnButtonChanged can react to the rebuilt
		// buttons; none is required.
		gameObject.SendMessage("OnButtonChanged",SendMessageOptions.DontRequireReceiver);
	}
	
	protected void PackageButtonPressed(PackageButton button)
	{
		
		print ("Package button pressed "+button.packageIndex);
		App.CurrentPackageIndex=button.packageIndex;
		
		UIPanelManager.instance.BringIn("Levels");
	}
	
	protected void Next()
	{
		if(page<pagesCount-1)
		{
			page++;
			updatePackagesButtons();
		}
		
	}
	
	protected void Prev()
	{
		if(page>0)
		{
			page--;
			updatePackagesButtons();
		}
	}
		
	
}
