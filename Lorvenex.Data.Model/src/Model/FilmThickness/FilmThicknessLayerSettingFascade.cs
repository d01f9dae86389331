/*
 * Presents one LayerSetting model object as an inheritance-aware property collection chained under
 * the parent layer-settings fascade's collection. Each property reads and writes whatever
 * LayerSetting the collection currently resolves to, then raises a change notification. The
 * collection recognises its backing object through IsCollection, which compares references, and
 * gets one from CreateCollection, which builds a LayerSetting on first use and keeps it. Setting
 * Scale also clears an equal scale on sibling layer fascades and notifies the root.
 */
using System;
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.FilmThickness {
  public class FilmThicknessLayerSettingFascade : InheritanceFascadeBase {
    private InheritanceFascadeRoot root;
    private LayerSetting layerSetting;

    public FilmThicknessLayerSettingFascade(InheritanceFascadeRoot root, FilmThicknessLayerSettingsFascade parent, LayerSetting layerSetting) : base(parent) {
      this.root = root;
      this.layerSetting = layerSetting;

      // Built in the constructor and chained to parent.PropertyCollection, so the parent's
      // collection must already exist when this fascade is created.
      PropertyCollection = AddCollection(new InheritancePropertyCollection(
                                                      root, parent.PropertyCollection,
                                                      new PropertyCollectionIdentifier(IsCollection, CreateCollection, "Layer setting"), this));
    }

    public InheritancePropertyCollection PropertyCollection {
      get;
      protected set;
    }

    public string ColorName {
      get { return GetModel().ColorName; }
      set {
        GetModel().ColorName = value;
        RaiseThisPropertyChanged("ColorName");
      }
    }

    public string Code {
      get { return GetModel().Code; }
      set {
        GetModel().Code = value;
        RaiseThisPropertyChanged("Code");
      }
    }

    public string Vendor {
      get { return GetModel().Vendor; }
      set {
        GetModel().Vendor = value;
        RaiseThisPropertyChanged("Vendor");
      }
    }

    public float Velocity {
      get { return GetModel().Velocity; }
      set {
        GetModel().Velocity = value;
        RaiseThisPropertyChanged("Velocity");
      }
    }


    public int? Scale {
      get { return GetModel().Scale; }
      set {
        // Null and -1 both clear the scale; any other number is stored as given.
        if (!value.HasValue || value == -1) GetModel().Scale = null;
        else GetModel().Scale = value;

        // clear the same scale in the other layer settings
        foreach (var item in Parent.Children.OfType<FilmThicknessLayerSettingFascade>()) {
          // Assigning null re-enters the sibling's setter with no value, so that inner loop skips
          // every item; e.g. giving this layer 2 clears a sibling that held 2.
          if (value.HasValue && item != this && item.Scale == value) { item.Scale = null; }
        }
        RaiseThisPropertyChanged("Scale");
        //invoke property changed event, because Reset ProjectDataCache requied
        root.OnPropertyChanged(new InheritancePropertyInt32(PropertyCollection, PropertyIdentifier.Empty, 0), "Scale");
      }
    }

    protected override void MergeProperties(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options) {
      base.MergeProperties(standard, type, options);
      // After the base merge, the merge collection for this standard must be a LayerSetting, or
      // the merge stops with an exception.
      if (!(PropertyCollection.GetMergeCollection(standard, options) is LayerSetting))
        throw new InvalidOperationException("Missing merge collection");
    }

    private bool IsCollection(DataValueCollectionBase<DataValueBase> collection) {
      return collection == layerSetting;
    }

    private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier) {
      // Creates the LayerSetting only when none exists and stores it, so later IsCollection checks
      // match that same object.
      return layerSetting ?? (layerSetting = new LayerSetting());
    }

    private LayerSetting GetModel() {
      return PropertyCollection.GetCurrentCollection(true) as LayerSetting;
    }
  }
}
