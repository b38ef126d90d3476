Shader "Hidden/Colorful/TV Vignette"
{
	// Darkens toward the edges: _Params.x = Size, _Params.y = Offset.
	Properties
	{
		_MainTex ("Base (RGB)", 2D) = "white" {}
	}

	SubShader
	{
		Pass
		{
			ZTest Always Cull Off ZWrite Off

			CGPROGRAM
			#pragma vertex vert_img
			#pragma fragment frag
			#include "UnityCG.cginc"

			sampler2D _MainTex;
			half4 _Params;

			half4 frag (v2f_img i) : SV_Target
			{
				half4 color = tex2D (_MainTex, i.uv);
				half2 edges = i.uv * (1.0 - i.uv);
				half vignette = pow (edges.x * edges.y * _Params.x, _Params.y);
				return half4 (color.rgb * saturate (vignette), color.a);
			}
			ENDCG
		}
	}

	FallBack Off
}
