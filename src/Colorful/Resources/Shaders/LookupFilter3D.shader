Shader "Hidden/Colorful/Lookup Filter"
{
	// Maps each colour through _LookupTex: N slices of N x N side by side, blue picking the slice.
	Properties
	{
		_MainTex ("Base (RGB)", 2D) = "white" {}
		_LookupTex ("Lookup (RGB)", 2D) = "white" {}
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
			sampler2D _LookupTex;
			float4 _LookupTex_TexelSize;

			half4 frag (v2f_img i) : SV_Target
			{
				half4 color = saturate (tex2D (_MainTex, i.uv));
				float3 cell = floor (color.rgb * (_LookupTex_TexelSize.w - 1.0) + 0.5);
				float2 uv = (float2 (cell.b * _LookupTex_TexelSize.w + cell.r, cell.g) + 0.5) * _LookupTex_TexelSize.xy;
				return half4 (tex2D (_LookupTex, uv).rgb, color.a);
			}
			ENDCG
		}
	}

	FallBack Off
}
