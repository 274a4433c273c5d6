/*
 * Defines several groups of EMRegionF regions that carry extra labels such as item numbers, modes,
 * counts and text. Each class can return a scaled or shifted copy and can write itself out as a
 * JsonData object. Scaling and Offset build a new object of the same class. They copy the
 * non-geometric fields unchanged and pass every EMRegionF they hold, including each list element,
 * to that region's own Scaling or Offset. ToJsonData works the same way, delegating to
 * EMRegionF.ToJsonData and gathering lists into JSON arrays keyed by the property names.
 * ChoiceFillingAreaF nests ChoiceFillingF, so one call on it reaches every region below it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MyOA.URIResource;

namespace selreTia{
	/// <summary>
	/// The direction value defaults to 1 and passes through Scaling and Offset untouched, since
	/// only EMRegionF members are transformed.
	/// </summary>
	public class StudentRegionF{
		public int direction{get; set;} = 1;
        public EMRegionF position{get; set;} = new EMRegionF();
        public List<EMRegionF> regions{get; set;} = new List<EMRegionF>();

		/// <summary>
		/// ConvertAll keeps the count and order of regions, so three regions in give three
		/// transformed regions in the same positions; regions must not be null, or ConvertAll
		/// throws.
		/// </summary>
		public StudentRegionF Scaling(float ratio){
            return new StudentRegionF{
                direction = this.direction,
                position = this.position.Scaling(ratio),
                regions = this.regions.ConvertAll(r=> r.Scaling(ratio)),
            };
        }

		public StudentRegionF Offset(float x, float y){
			return new StudentRegionF{
                direction = this.direction,
                position = this.position.Offset(x, y),
                regions = this.regions.ConvertAll(r=> r.Offset(x, y)),
            };
		}
		public JsonData ToJsonData(){
			// The array-typed JsonData is created before the loop, so an empty regions list still
			// serializes as an empty array under "regions".
			JsonData regionsData = new JsonData(JsonType.Array); 
			foreach(var person in regions){
				regionsData.Add(person.ToJsonData());
			}
			return new JsonData(){
				["direction"] = direction,
				["position"] = position.ToJsonData(),
				["regions"] = regionsData
			};
		}
	}

	public class TextRegionF{
		public string content{get; set;} = string.Empty;
		public EMRegionF position{get; set;} = new EMRegionF();
		/// <summary>
		/// Text content is carried over as-is; only the position region is scaled.
		/// </summary>
		public TextRegionF Scaling(float ratio){
			return new TextRegionF{
				content = this.content,
				position = this.position.Scaling(ratio)
			};
		}
		public TextRegionF Offset(float x, float y){
			return new TextRegionF{
				content = this.content,
				position = this.position.Offset(x, y)
			};
		}
		public JsonData ToJsonData(){
			return new JsonData(){
				["content"] = content,
				["position"] = position.ToJsonData()
			};
		}
	}

	/// <summary>
	/// Nothing here keeps choiceOptionNum equal to the number of entries in choiceOptionRegions.
	/// The two are copied and serialized independently, defaulting to 4 and an empty list.
	/// </summary>
	public class ChoiceFillingF{
		public string itemNumber {get; set;} = string.Empty;
        public string mode{get; set;} = "M";
        public int choiceOptionNum{get; set;} = 4;
        public EMRegionF fillingArea{get; set;} = new EMRegionF();
        public List<EMRegionF> choiceOptionRegions{get; set;} = new List<EMRegionF>();
		/// <summary>
		/// mode and itemNumber are copied verbatim, so the default "M" survives scaling unless it
		/// was changed beforehand.
		/// </summary>
		public ChoiceFillingF Scaling(float ratio){
            return new ChoiceFillingF{
                itemNumber = this.itemNumber,
                choiceOptionNum = this.choiceOptionNum,
                mode = this.mode,
                fillingArea = this.fillingArea.Scaling(ratio),
                choiceOptionRegions = this.choiceOptionRegions.ConvertAll(r=> r.Scaling(ratio))
            };
        }
		public ChoiceFillingF Offset(float x, float y){
			return new ChoiceFillingF{
                itemNumber = this.itemNumber,
                choiceOptionNum = this.choiceOptionNum,
                mode = this.mode,
                fillingArea = this.fillingArea.Offset(x, y),
                choiceOptionRegions = this.choiceOptionRegions.ConvertAll(r=> r.Offset(x, y))
            };
        }
		public JsonData ToJsonData(){
			// As with the other lists, an empty choiceOptionRegions yields an empty JSON array
			// rather than a missing key.
			JsonData choiceOptionRegionsData = new JsonData(JsonType.Array); 
			foreach(var choiceOptionRegion in choiceOptionRegions){
				choiceOptionRegionsData.Add(choiceOptionRegion.ToJsonData());
			}
			return new JsonData(){
				["itemNumber"] = itemNumber,
				["choiceOptionNum"] = choiceOptionNum,
				["mode"] = mode,
				["fillingArea"] = fillingArea.ToJsonData(),
				["choiceOptionRegions"] = choiceOptionRegionsData
			};
		}
	}

    /// <summary>
    /// Scaling and Offset call each ChoiceFillingF's own method, so every item's fillingArea and
    /// option regions are transformed along with the outer position.
    /// </summary>
    public class ChoiceFillingAreaF{
        public EMRegionF position{get; set;} = new EMRegionF();
        public List<ChoiceFillingF> items{get; set;} = new List<ChoiceFillingF>();
		public ChoiceFillingAreaF Scaling(float ratio){
            return new ChoiceFillingAreaF{
                position = this.position.Scaling(ratio),
                items = this.items.ConvertAll(r=> r.Scaling(ratio))
            };
        }
		public ChoiceFillingAreaF Offset(float x, float y){
			return new ChoiceFillingAreaF{
                position = this.position.Offset(x, y),
                items = this.items.ConvertAll(r=> r.Offset(x, y))
            };
        }
		public JsonData ToJsonData(){
			// Each item contributes a nested object that carries its own choiceOptionRegions
			// array, so the output is two array levels deep.
			JsonData itemsData = new JsonData(JsonType.Array); 
			foreach(var item in items){
				itemsData.Add(item.ToJsonData());
			}
			return new JsonData(){
				["position"] = position.ToJsonData(),
				["items"] = itemsData
			};
		}
    }

	public class ChoiceHWABCDF{
		public string itemNumber {get; set;} = string.Empty;
        public string mode{get; set;} = "M";
        public EMRegionF position{get; set;} = new EMRegionF();
        /// <summary>
        /// position here is the same member as this.position; the copy scales only that one region.
        /// </summary>
        public ChoiceHWABCDF Scaling(float ratio){
            return new ChoiceHWABCDF{
                itemNumber = this.itemNumber,
                mode = this.mode,
                position = position.Scaling(ratio)
            };
        }
		public ChoiceHWABCDF Offset(float x, float y){
			return new ChoiceHWABCDF{
                itemNumber = this.itemNumber,
                mode = this.mode,
                position = position.Offset(x, y)
            };
        }
		public JsonData ToJsonData(){
			return new JsonData(){
				["itemNumber"] = itemNumber,
				["mode"] = mode,
				["position"] = position.ToJsonData()
			};
		}
	}

	/// <summary>
	/// The integer type defaults to 0 and, like itemNumber, is copied unchanged by Scaling and
	/// Offset and written under "type".
	/// </summary>
	public class ScoreRegionF{
		public string itemNumber {get; set;} = string.Empty;
		public int type{get; set;} = 0;
        public EMRegionF position{get; set;} = new EMRegionF();

		public ScoreRegionF Scaling(float ratio){
            return new ScoreRegionF{
                itemNumber = this.itemNumber,
				type = this.type,
                position = this.position.Scaling(ratio)
            };
        }
		public ScoreRegionF Offset(float x, float y){
			return new ScoreRegionF{
                itemNumber = this.itemNumber,
				type = this.type,
                position = this.position.Offset(x, y)
            };
        }
		public JsonData ToJsonData(){
			return new JsonData(){
				["itemNumber"] = itemNumber,
				["type"] = type,
				["position"] = position.ToJsonData()
			};
		}
	}
}
