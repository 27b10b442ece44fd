<?xml version="1.0"?>
<!-- The document as serialized, plus under its root a copy of every image part at any depth,
     marked with the number of the slide it stands on, so the media files can be acquired -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" exclude-result-prefixes="xsi">
	<xsl:template match="/*">
		<xsl:copy>
			<xsl:copy-of select="@* | node()"/>
			<xsl:for-each select=".//anyType[@xsi:type = 'Image' or @xsi:type = 'ImageWithShortDescription' or @xsi:type = 'InformativeImage' or @xsi:type = 'DecorativeImage' or @xsi:type = 'WordArt' or @xsi:type = 'Chart']">
				<Image Slide="{ancestor::anyType[@xsi:type = 'Slide']/@SlideNum}">
					<xsl:copy-of select="@* | node()"/>
				</Image>
			</xsl:for-each>
		</xsl:copy>
	</xsl:template>
</xsl:stylesheet>
