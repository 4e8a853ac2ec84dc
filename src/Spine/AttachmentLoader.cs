/*
 * Builds Spine skeleton attachments: each method creates one attachment kind for a skin and a
 * name, and only the bounding box takes no path.
 */
using System;

namespace Spine {
	public interface AttachmentLoader {
		RegionAttachment NewRegionAttachment (Skin skin, String name, String path);

		MeshAttachment NewMeshAttachment (Skin skin, String name, String path);

		SkinnedMeshAttachment NewSkinnedMeshAttachment (Skin skin, String name, String path);

		BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, String name);
	}
}
