/*
 * Returns a new, empty dictionary for every data name: the ":EnemyList" case, the ":HealthGauge"
 * case and any other name all give the same result, and setData ignores its input.
 */
using System.Collections.Generic;

	internal class DataPreproduction : DataAccess
	{
		private string _dataname;

		public DataPreproduction(string dataname) {
			this._dataname = dataname;
		}

		public override void setData( Dictionary<int,string> data ) { 
		}

		public override Dictionary<int,string> getData() {
			var _data = new Dictionary<int,string>();
			// Both cases only replace the empty map with another empty one, so the switch does not
			// change the result.
			switch (this._dataname) {
				case ":EnemyList": {
					_data = new Dictionary<int,string>();
					break;
				}
		        case ":HealthGauge": {
		            _data = new Dictionary<int, string>();
		            break;
		        }
			}
			return _data;
		}
	}
