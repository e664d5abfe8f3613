/*
 * Displays a room detail popup for one unit: its animated icon, name field, level, HP, attack,
 * experience and satisfaction sliders, block rows for defence and skill, and the room's furniture
 * icons. Furniture sprites come from ResourcesManager.Instance lists, indexed by the caller.
 * Action buttons call the matching OnTap delegate when it is set. The view holds no game state of
 * its own: every value is pushed in by a controller, and only the name field is read back.
 */
using UnityEngine;using System.Collections;using UnityEngine.UI;

public class RoomPopupView : MonoBehaviour
{
    public Text LevelExpText;
    public Text DamageTxt;
    public UnitAnimation UnitIcon;
    public Image UnitBlack;
    public Image EffectUpSkill;
    public Image SearchIcon;
    public Image ReplaceIcon;
    public Image TrainIcon;
    public Image LevelUpIcon;
    public Image FloorIcon;
    public GameObject FloorWater;
    public Image WallIconRight;
    public Image WallIconLeft;
    public Image BedIcon;
    public Image TvIcon;
    public Image WindownIcon;
    public Image WarmOrWetIcon;
    public Image AirFreshIcon;
    public InputField NameUnitInput;
    public TextAnimation DetailUnit;
    public Text NumberLevel;
    public Text NumberHP;
    public Text NumberAT;
    public OnTap CloseCb, SearchCb, ReplaceCb, TrainCb, LevelUpCb, DeleteCb, FloorCb;
    public OnTap BedCb, TvCb, WindownCb;
    public OnTap DryOrWetMachineCb, AirFreshCb;

    public Slider SliderSatisfy;
    public Slider SliderEX;
    public Text TxtSearch, TxtDelete, TxtTrain, TxtLevelUp;

    public GameObject Square1,Square2,Square3,Square4;

    public GameObject Rectrangle1,Rectrangle2,Rectrangle3,Rectrangle4;

    public void SetTxtSearh(string st) {
        TxtSearch.text = st;
    }
    public void SetTxtDelete(string st) {
        TxtDelete.text = st;
    }
    public void SetTxtTrain(string st) {
        TxtTrain.text = st;
    }
    public void SetTxtLevelUp(string st) {
        TxtLevelUp.text = st;
    }

    public  void SetUnitIcon(UnitLevelResources tempRs=null)
    {
        // Starting the animation also hides the UnitBlack overlay, so ShowUnitBlack(true) must
        // come afterwards if the overlay should stay visible.
        UnitIcon.StartUnitAnimation(tempRs);
        
        ShowUnitBlack(false);
    }
    
    public void ShowUnitBlack(bool isShow)
    {
        UnitBlack.gameObject.SetActive(isShow);
    }

    public void SetSearchIcon(Sprite sp)
    {
        SearchIcon.sprite = sp;
    }

    public void SetReplaceIcon(Sprite sp)
    {
        ReplaceIcon.sprite = sp;
    }

    public void SetTrainIcon(Sprite sp)
    {
        TrainIcon.sprite = sp;
    }

    public void SetLevelUpIcon(Sprite sp)
    {
        LevelUpIcon.sprite = sp;
    }

    // Room Setting Icon
    public void SetFloorIcon(int index)
    {
        // index must be within FloorList. SetNativeSize then resizes the image to the new sprite,
        // replacing any size set in the layout; the bed, TV and window setters work the same way.
        FloorIcon.sprite = ResourcesManager.Instance.FloorList[index];
        FloorIcon.SetNativeSize();
    }

    public void ShowFloorWater(bool isShow)
    {
        FloorWater.SetActive(isShow);
    }

    public void SetBedIcon(int index)
    {
        BedIcon.sprite = ResourcesManager.Instance.BedList[index];
        BedIcon.SetNativeSize();
    }

    public void SetTvIcon(int index)
    {
        TvIcon.sprite = ResourcesManager.Instance.TVList[index];
        TvIcon.SetNativeSize();
    }

    public void SetWindownIcon(int index)
    {
        WindownIcon.sprite = ResourcesManager.Instance.WindownList[index];
        WindownIcon.SetNativeSize();
    }

    public void SetWetOrDryIcon(int index)
    {
        // Unlike the floor, bed, TV and window icons, this one is activated first and keeps its
        // current size instead of taking the sprite's native size.
        ShowWetOrDryIcon(true);
        WarmOrWetIcon.sprite = ResourcesManager.Instance.WarmAndWetList[index];
    }

    public void ShowWetOrDryIcon(bool isShow)
    {
        WarmOrWetIcon.gameObject.SetActive(isShow);
    }

    public void SetAirFreshIcon(int index)
    {
        ShowAirFreshIcon(true);
        AirFreshIcon.sprite = ResourcesManager.Instance.AirFreshList[index];
    }

    public void ShowAirFreshIcon(bool isShow)
    {
        AirFreshIcon.gameObject.SetActive(isShow);
    }



    //  UnitName
    public void SetNameUnitToField(string output = null)
    {
        NameUnitInput.text = output;
    }

    public string GetNameUnitFromField()
    {
        // Returns the field's current text, including any edits the player made since
        // SetNameUnitToField.
        return NameUnitInput.text;
    }

    

    public void SetDetailUnit(string first, string last, string coment)
    {
        DetailUnit.StartNoAnimation(first);
    }


    public void SetDamageText(string damage)
    {
        DamageTxt.text = damage;
    }

    public void SetLevelExpText(int exp, int experiencePay)
    {
        // Shows current over required, so 120 and 300 become "120 / 300". It also resets the
        // colour that SetMaxExp turns red.
        LevelExpText.text = exp + " / " + experiencePay;
        LevelExpText.color = Color.white;

    }

    public void SetMaxExp()
    {
        // Level-cap display: red MAX and a full experience bar. SetLevelExpText is what restores
        // the white colour afterwards.
        LevelExpText.text = "MAX";
        LevelExpText.color = Color.red;
        SetSliderEX(1);
    }

    public void SetNumberLevel(int output)
    {
        // Concatenating with string.Empty turns the number into text, so 7 becomes "7".
        NumberLevel.text = string.Empty + output;
    }

    public void SetNumberHP(int output=0)
    {
        NumberHP.text = string.Empty + output;
    }

    public void SetNumberAT(int output=0)
    {
        NumberAT.text = string.Empty + output;
    }

    // Action
    public void TapToCloseCb()
    {
        // Each tap handler below runs its delegate only when one is assigned, so unwired buttons
        // do nothing.
        if(null != CloseCb)
        {
            CloseCb();
        }
    }

    public void TapToSearchCb()
    {
        if(null != SearchCb)
        {
            SearchCb();
        }
    }

    public void TapToTrainCb()
    {
        if(null != TrainCb)
        {
            TrainCb();
        }
    }

    public void TapToReplaceCb()
    {
        if(null != ReplaceCb)
        {
            ReplaceCb();
        }
    }

    public void TapToLevelCb()
    {
        if(null != LevelUpCb)
        {
            LevelUpCb();
        }
    }

    public void TapToDeleteCb()
    {
        if(null != DeleteCb)
        {
            DeleteCb();
        }
    }

    public void TapToFloorCb()
    {
        if (null != FloorCb)
        {
            FloorCb();
        }
    }

    public void TapToBedCb()
    {
        if (null != BedCb)
        {
            BedCb();
        }
    }

    public void TapToTvCb()
    {
        if (null != TvCb)
        {
            TvCb();
        }
    }

    public void TapToWindownCb()
    {
        if (null != WindownCb)
        {
            WindownCb();
        }
    }

    public void TapToWarmOrWetMachineCb()
    {
        if(null!=DryOrWetMachineCb)
        {
            DryOrWetMachineCb();
        }
    }

    public void TapToAirFreshCb()
    {
        if(null!=AirFreshCb)
        {
            AirFreshCb();
        }
    }


    
    public void SetSliderSatisfy(float ouput)
    {
        // Unity's Slider clamps the value to its configured min and max.
        SliderSatisfy.value = ouput;
    }
    
    public void SetSliderEX(float ouput)
    {
        SliderEX.value = ouput;
    }


    //  ブロック表示　DefenceValue
    public void SetDefendTxt(int output) {
        // All four blocks are hidden first, so a value lower than before removes the old blocks.
        // Values 1 to 4 light that many blocks from Square1 up; 0 or any value outside 1 to 4
        // leaves all of them hidden.
        Square1.gameObject.SetActive(false);
        Square2.gameObject.SetActive(false);
        Square3.gameObject.SetActive(false);
        Square4.gameObject.SetActive(false);
        switch(output) {
            case 1:Square1.gameObject.SetActive(true);break;
            case 2:Square1.gameObject.SetActive(true);
                   Square2.gameObject.SetActive(true);break;
            case 3:Square1.gameObject.SetActive(true);
                   Square2.gameObject.SetActive(true);
                   Square3.gameObject.SetActive(true);break;
            case 4:Square1.gameObject.SetActive(true);
                   Square2.gameObject.SetActive(true);
                   Square3.gameObject.SetActive(true);
                   Square4.gameObject.SetActive(true);break;
        }
    }

    //  ブロック表示　SkillValue
    public void SetSkillTxt(int output) {
        // This row is offset by one compared with SetDefendTxt: 0 lights one rectangle, 2 lights
        // three and 3 lights all four. Negative values or values above 3 show none.
        Rectrangle1.gameObject.SetActive(false);
        Rectrangle2.gameObject.SetActive(false);
        Rectrangle3.gameObject.SetActive(false);
        Rectrangle4.gameObject.SetActive(false);
        switch(output) {
            case 0: Rectrangle1.gameObject.SetActive(true);break;
            case 1:Rectrangle1.gameObject.SetActive(true);
                   Rectrangle2.gameObject.SetActive(true);break;
            case 2:Rectrangle1.gameObject.SetActive(true);
                   Rectrangle2.gameObject.SetActive(true);
                   Rectrangle3.gameObject.SetActive(true);break;
            case 3:Rectrangle1.gameObject.SetActive(true);
                   Rectrangle2.gameObject.SetActive(true);
                   Rectrangle3.gameObject.SetActive(true);
                   Rectrangle4.gameObject.SetActive(true);break;
        }
    }


    // Show WallL,Wallr
    public  void ShowWallLeft(bool isShow)
    {
        WallIconLeft.gameObject.SetActive(isShow);
    }

    public void ShowWallRight(bool isShow)
    {
        WallIconRight.gameObject.SetActive(isShow);
    }

}
