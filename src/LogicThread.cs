/*
 * Runs a background thread that decodes buffered packets through NetBuffer.DecodeMessage, one per
 * pass, and sleeps 100 ms whenever it is paused or nothing is waiting.
 */
using System.Threading;

public class LogicThread
{
	private Thread thread;
	private bool   idle;
	private bool   _loop;
	private bool   _pause;

	public LogicThread()
	{

	}
	
	public bool Pause
	{
		get { return _pause; }
		set { _pause = value; }
	}
	
	public void Start(bool pause)
	{
		_loop = true;
		_pause = pause;
		thread = new Thread(new ThreadStart(Run));
		thread.Start();
	}

	public void Stop()
	{
		_loop = false;
	}
	
	/// <summary>
	/// Stop only clears _loop, so the thread exits after its current pass or sleep.
	/// </summary>
	public void Run()
	{
		while (_loop)
		{
			idle = true;

			if (!_pause && ReceiveMessage())
			{
				idle = false;
			}                        
			
			if (idle)
			{
				Thread.Sleep(100);
			}
		}
	}
	
	private bool ReceiveMessage()
	{
		return NetBuffer.DecodeMessage();
	}
}
