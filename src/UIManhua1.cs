/*
 * A comic popup that reveals six scaled images one at a time and then moves on. ShowWindow resets
 * the images and pushes the timer far into the future. Each reveal waits until AniFinish stamps
 * the current time and the interval has passed, and after each reveal Update pushes the timer away
 * again. Once the last image has played, the interval grows to 2 seconds and the next trigger
 * calls AniEnd. The close button calls AniEnd at once.
 */
using UnityEngine;

public class UIManhua1 : UIBaseWindow {
	
	private TweenAlpha	backAni ;
	
	private	TweenScale[] _image ;
	private GameObject _closeBtn ;
    
    private float	_intervalTime = 0.8f ;
	private int	_index = 0 ;
	private float _startTime ;

    

	public UIManhua1 () {
		
	}
	
	public override void InitWindowOnAwake()
	{
		base.InitWindowOnAwake();
		windowID = WindowID.WindowID_Manhua1;
		InitWindowData();
		backAni = GameUtility.FindDeepChild<TweenAlpha>(gameObject, "back");
		_image = new TweenScale[6] ;
		_image[0] = GameUtility.FindDeepChild<TweenScale>(gameObject, "Image1");
		_image[0].transform.gameObject.SetActive(false);
		_image[1] = GameUtility.FindDeepChild<TweenScale>(gameObject, "image2");
		_image[1].transform.gameObject.SetActive(false);
		_image[2] = GameUtility.FindDeepChild<TweenScale>(gameObject, "image3");
		_image[2].transform.gameObject.SetActive(false);
		_image[3] = GameUtility.FindDeepChild<TweenScale>(gameObject, "image4");
		_image[3].transform.gameObject.SetActive(false);
		_image[4] = GameUtility.FindDeepChild<TweenScale>(gameObject, "image5");
		_image[4].transform.gameObject.SetActive(false);
		_image[5] = GameUtility.FindDeepChild<TweenScale>(gameObject, "image6");
		_image[5].transform.gameObject.SetActive(false);
		
		_closeBtn = GameUtility.FindDeepChild(gameObject, "Button").gameObject;
		
		UIEventListener.Get (_closeBtn).onClick = delegate(GameObject obj) {
            AniEnd();
			
		};
		
	}


	public override void InitWindowData ()
	{
		base.InitWindowData ();
		
		windowData.windowType = UIWindowType.PopUp;
		windowData.showMode = UIWindowShowMode.DoNothing;
		windowData.colliderMode = UIWindowColliderMode.Normal;
	}



	public void	 AniFinish()
	{
		// Stamping the current time starts the wait for the next image.
		_startTime = Time.time;
	}
    public virtual	void AniEnd()
    {
        // The base ending loads the battlefield model with "1000", sets the battle controller and
        // raises the scene change. UIManhua2 overrides it.
        ModelBattlefield.Instance.Init("1000");
        ManagerController.Instance.InitCTR((int)Tm.Core.GameScene.Battle);
        Core.MVC.NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneBattlefield);
    }
	
	
	public override void ShowWindow ()
	{
		base.ShowWindow();
		backAni.ResetToBeginning();
		backAni.PlayForward();
		
		_index = 0 ;
		// The large start time makes the elapsed time negative, so nothing is revealed until
		// AniFinish is called.
		_startTime = 16777215f ;
		_intervalTime = 0.8f;
		for (int i = 0 ; i < _image.Length ; ++ i)
		{
			_image[i].ResetToBeginning();
			_image[i].transform.gameObject.SetActive(false);
		}
		
	}

	private void Update()
	{
		// Fires once the current interval has passed since the last AniFinish.
		if(Time.time - _startTime > _intervalTime)
		{
			// When all six images are already shown, this trigger ends the comic. The bounds check
			// below then skips any further reveal.
			if(_index == _image.Length)
			{
				AniEnd();				
			}
			if (_index < _image.Length)
			{
				_image[_index].transform.gameObject.SetActive(true);
				_image[_index].PlayForward();
				_index++;
				if (_index == _image.Length)
				{
					_intervalTime = 2.0f;
				}
			}
			// int.MaxValue / 8 is 268435455. It pushes the timer away again, so each reveal needs
			// a fresh AniFinish.
			_startTime = int.MaxValue / 8;
		}
	}
}
