/*
 * Counts calls and invokes an action at a set interval. Because this is a struct, each copy keeps
 * its own counter.
 */
using System;

namespace FennoRo.Models.Tasks
{

   public	struct IntervalUpdater{

		private	Action	_action;
		private	int		_count;
		private	int		_interval;

		public IntervalUpdater(Action	action){
			_action = action;
			_count = 0;
			_interval = 1;
		}
		public	IntervalUpdater(Action action,int interval){
			_action = action;
			_count = 0;
			_interval= interval;
		}

		public	int Interval{
			get{ return _interval;}
			set{ _interval = value;}
		}


		public	void	RunOnce(){

			// Example with Interval 2: the first two calls only count, the third invokes the
			// action, and later calls do nothing until Reset.
			if (_count < Interval) {
				_count++;
			} else if(_count == Interval){
				_action.Invoke ();
				_count ++;
			}
		}
		public	void	Run(){
			// Example with Interval 3: the action runs on the 3rd, 6th and 9th calls.
			_count++;
			if (_count == Interval) {
				_action.Invoke ();
				_count = 0;
			} 
		}

		public	void	RunOnce(bool reset){
				if(reset)
					{
						Reset ();
					} else{
					RunOnce ();
					}
		}

		public	void	Reset(){
			_count = 0;
		}
	}
}
