/*
 * Fades a colour over a fixed time with an easing function. It works on the first colour holder
 * found on the transform: a sprite, text or button component, or otherwise the MeshRenderer's
 * shared material. The start colour is read in Start, eased values are written each Update, and
 * Stop writes the exact destination.
 */
using UnityEngine;

public class ColorTo : IntervalAction {
    private Color _dest;
    private Color _startColor;
    private EaseFunctions.EaseDelegate _easeFunction;
    SpriteText _txt;
    PackedSprite _spr;
    UIButton _button;
    Transform _trans;
    public ColorTo(Transform obj, Color destination, System.TimeSpan  timetoTake, EaseFunctions.EaseDelegate easeFunction) : base(obj, timetoTake) {
        // Components are looked up once here, so ones added later are not used.
        _spr = obj.GetComponent(typeof(PackedSprite)) as PackedSprite;
        _button = obj.GetComponent(typeof(UIButton)) as UIButton;
        _txt = obj.GetComponent(typeof(SpriteText)) as SpriteText;
        _trans = obj;
        _dest = destination;
        _easeFunction = easeFunction;
    }

    public override void Start(Transform obj) {
        if (_spr != null) {
            _startColor = _spr.color;
        } else if (_txt != null) { 
			_startColor = _txt.color;
        }else if  (_button != null)
        {
			_startColor = _button.color;

        }else if (_trans != null) { 
        	// sharedMaterial is the material asset other renderers may share, so their colour
        	// changes too.
        	Material m = _trans.GetComponent<MeshRenderer>().sharedMaterial;
			_startColor = m.color;
        }
        base.Start(obj);
    }
    public override void Stop(Transform obj) {
        if (_spr != null) {
            _spr.color = _dest;
            _spr.SetColor(_dest);
        }else if (_txt != null) {
            _txt.color = _dest;
            _txt.SetColor(_dest);
        }else if  (_button != null) {
            _button.color = _dest;
            _button.SetColor(_dest);
        }else if (_trans != null) { 
            Material m = _trans.GetComponent<MeshRenderer>().sharedMaterial;
			m.color = _dest;
			m.SetColor("_Color",_dest);
        }
        base.Stop(obj);
    }

    public override void Update(System.TimeSpan dt, Transform spr) {
        // Uses the elapsed fraction before this frame's dt: 0.5 s into 2 s gives 0.25, which the
        // ease function maps to the lerp factor.
        float val = (float)(_currentTime.TotalMilliseconds / _timeToTake.TotalMilliseconds);
        val = (float)_easeFunction(val, 0, 1, 1);

    	if( _txt != null) { 
        	_txt.color = Color.Lerp(_startColor,_dest,val);
        	_txt.SetColor(Color.Lerp(_startColor,_dest,val));
		}else if (_spr != null) { 
			_spr.color = Color.Lerp(_startColor,_dest,val);
			_spr.SetColor(Color.Lerp(_startColor,_dest,val));
		}else if (_button != null) { 
			// For buttons only SetColor is called here, while Stop also assigns the color field.
			_button.SetColor(Color.Lerp(_startColor,_dest,val));
		}else  { 
			Color c = Color.Lerp(_startColor,_dest,val);
        	Material m = _trans.GetComponent<MeshRenderer>().sharedMaterial;
			m.color = c;
			m.SetColor("_Color",c);
		}
        base.Update(dt, spr);

    }
}
