/*
 * Holds a promotion for a list of machines as an IPromotionData. loadData reads the response into
 * locals. It commits them to Machines, the image URL, SaleId and Placement only when every check
 * passes, then loads the image and calls onSuccess once the texture is stored. A failed check
 * leaves all earlier values untouched. isReadyToDisplay then depends on SaleId, the URL and the
 * image being cached or loaded.
 */
using UnityEngine;
using System;
using System.Reflection;

namespace MelriRia
{
  public class MachinePromoData : IPromotionData
  {
    /// <summary>
    /// The screen class's type name, "MachinePromoScreen", is used as the prefab name.
    /// </summary>
    public static readonly string SCREEN_PREFAB_NAME = (typeof(MachinePromoScreen)).Name;

    public Texture2D m_Texture;
    private string m_TextureUrl;

    public MachinePromoData()
    {
      // Starts with an empty array, not null, so Machines can be read before any data loads.
      Machines = new string[0];
      SaleId = null;
      Placement = null;
    }

    public string[] Machines{ get; private set; }
    public string SaleId{ get; private set; }
    public string Placement{ get; private set; }

    public void loadPromotionTexture(Action<Texture2D> onLoad, Action onLoadFailed)
    {
      if (isReadyToDisplay)
      {
        if (m_Texture != null)
        {
          onLoad(m_Texture);
        }
        else
        {
          CachingManager.instance.LoadImageFromCacheOrWeb
          (
            m_TextureUrl,
            this,
            (texture, sender) =>
            {
              onLoad(texture);
            },
            (sender) =>
            {
              LogManager.sharedManager.LogError("Could not load " + promotionName + " texture");
              // The error is logged before onLoadFailed runs.
              onLoadFailed();
            }
          );
        }
      }
      else
      {
        LogManager.sharedManager.LogError(promotionName + " is not ready to display!!");
      }
    }

    public void loadData(JSONObject data, string placement, Action<IPromotionData, string> onSuccess, Action onFailure)
    {
      string[] machines = null;
      string imageUrl = null;
      string saleId = null;

      // Starts false and becomes true only for a response whose success field is true; each failed
      // check below clears it again.
      bool dataValid = false;
      if (data)
      {
        bool success = false;
        if (data.hasFieldOfType("success", JSONObject.Type.BOOL))
        {
          var successData = data.GetField("success");
          success = successData.b;
        }
        if (success)
        {
          dataValid = true;
          // A missing pack object, a pack without a machines array or a pack with an empty one
          // fails validation.
          if (data.hasFieldOfType("pack", JSONObject.Type.OBJECT))
          {
            var pack = data.GetField("pack");
            if (pack.hasFieldOfType("machines", JSONObject.Type.ARRAY))
            {
              var machinesField = pack.GetField("machines");
              machines = new string[machinesField.Count];
              for (int i = 0; i < machines.Length; ++i)
              {
                machines[i] = machinesField[i].str;
              }
              if (machines.Length <= 0)
              {
                dataValid = false;
              }
            }
            else
            {
              dataValid = false;
            }
          }
          else
          {
            dataValid = false;
          }
          // &= evaluates both calls even when dataValid is already false, so both strings are
          // always read; either one missing fails validation.
          dataValid &= data.GetStringSafe(out imageUrl, "image");
          dataValid &= data.GetStringSafe(out saleId, "saleid");
        }
      }

      if (dataValid)
      {
        Machines = machines;
        m_TextureUrl = imageUrl;
        SaleId = saleId;
        // The callback below passes the same placement value that is stored here.
        Placement = placement;
        CachingManager.instance.LoadImageFromCacheOrWeb
        (
          m_TextureUrl,
          this,
          (texture, sender) =>
          {
            if (sender == this)
            {
              m_Texture = texture;
              if (onSuccess != null)
              {
                onSuccess((MachinePromoData)sender, placement);
              }
            }
          },
          (sender) =>
          {
            if (sender == this)
            {
              LogManager.sharedManager.LogError("Could not load " + promotionName + " texture");
              if (onFailure != null)
              {
                onFailure();
              }
            }
          }
        );
        // This log runs right after the image load starts, before onSuccess or onFailure.
        LogManager.instance.Log("Succesfully got " + promotionName + " data");
      }
      else if (onFailure != null)
      {
        onFailure();
      }
    }

    public bool isReadyToDisplay
    {
      get
      {
        // Machines is not checked here, and SaleId stays null until a valid load, so a new
        // instance is never ready.
        bool readyToDisplay = SaleId != null && m_TextureUrl != null && (CachingManager.instance.hasImageInCache(m_TextureUrl) || m_Texture != null);
        return readyToDisplay;
      }
    }

    public string promotionType
    {
      get
      {
        return "machine_promotion";
      }
    }

    public string prefabName
    {
      get
      {
        return SCREEN_PREFAB_NAME;
      }
    }

    public string promotionName
    {
      get
      {
        return "Open Machine Promotion";
      }
    }

    public string[] visualIndicationTags
    {
      get
      {
        return null;
      }
    }
  }
}
