/*
 * Lists texture filtering modes: nearest, linear, plain mipmap and four mipmap combinations.
 */
namespace Spine {
	public enum TextureFilter {
		Nearest, 
		Linear, 
		MipMap, 
		MipMapNearestNearest, 
		MipMapLinearNearest, 
		MipMapNearestLinear, 
		MipMapLinearLinear
	}
}
